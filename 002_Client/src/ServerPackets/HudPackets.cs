/*
 * The server's messages to the HUD: the storage list when storage opens, another player's
 * equipment and looks for the inspect window, the item sets' bonuses, and the changes of gold and
 * of the other currencies (the weekly ones with their week's total and cap).
 */
using System.IO;

namespace ServerPackets
{
    public sealed class UserStorage : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.UserStorage; } }

        public UserItem[] Storage = new UserItem[0];

        protected override void ReadPacket(BinaryReader reader)
        {
            Storage = ReadItems(reader);
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            WriteItems(writer, Storage);
        }

        /// <summary>A count, then per slot a flag and, when set, the item.</summary>
        public static UserItem[] ReadItems(BinaryReader reader)
        {
            UserItem[] items = new UserItem[reader.ReadInt32()];
            for (int i = 0; i < items.Length; i++)
                if (reader.ReadBoolean()) items[i] = new UserItem(reader);
            return items;
        }
        public static void WriteItems(BinaryWriter writer, UserItem[] items)
        {
            writer.Write(items.Length);
            foreach (UserItem item in items)
            {
                writer.Write(item != null);
                item?.Save(writer);
            }
        }
    }

    public sealed class PlayerInspect : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.PlayerInspect; } }

        public string Name = string.Empty, GuildName = string.Empty, GuildRank = string.Empty;
        public UserItem[] Equipment = new UserItem[0];
        public MirClass Class;
        public MirGender Gender;
        public byte Hair;
        public ushort Level;

        protected override void ReadPacket(BinaryReader reader)
        {
            Name = reader.ReadString();
            GuildName = reader.ReadString();
            GuildRank = reader.ReadString();
            Equipment = UserStorage.ReadItems(reader);
            Class = (MirClass)reader.ReadByte();
            Gender = (MirGender)reader.ReadByte();
            Hair = reader.ReadByte();
            Level = reader.ReadUInt16();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Name);
            writer.Write(GuildName);
            writer.Write(GuildRank);
            UserStorage.WriteItems(writer, Equipment);
            writer.Write((byte)Class);
            writer.Write((byte)Gender);
            writer.Write(Hair);
            writer.Write(Level);
        }
    }

    public sealed class ItemSetInfoPacket : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.ItemSetInfoPacket; } }

        public ItemSetInfo[] Sets = new ItemSetInfo[0];

        protected override void ReadPacket(BinaryReader reader)
        {
            Sets = new ItemSetInfo[reader.ReadInt32()];
            for (int i = 0; i < Sets.Length; i++) Sets[i] = new ItemSetInfo(reader);
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Sets.Length);
            foreach (ItemSetInfo set in Sets) set.Save(writer);
        }
    }

    /// <summary>A change of gold or a currency by Amount; the weekly currencies' gains also carry the week's total and cap.</summary>
    public abstract class CurrencyChange : Packet
    {
        public uint Amount, WeeklyValue, MaxWeeklyValue;

        protected override void ReadPacket(BinaryReader reader)
        {
            Amount = reader.ReadUInt32();
            WeeklyValue = reader.ReadUInt32();
            MaxWeeklyValue = reader.ReadUInt32();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Amount);
            writer.Write(WeeklyValue);
            writer.Write(MaxWeeklyValue);
        }
    }

    public sealed class GainedGold : CurrencyChange { public override short Index { get { return (short)ServerPacketIds.GainedGold; } } }
    public sealed class LoseGold : CurrencyChange { public override short Index { get { return (short)ServerPacketIds.LoseGold; } } }
    public sealed class GainedCredit : CurrencyChange { public override short Index { get { return (short)ServerPacketIds.GainedCredit; } } }
    public sealed class LoseCredit : CurrencyChange { public override short Index { get { return (short)ServerPacketIds.LoseCredit; } } }
    public sealed class GainedHonor : CurrencyChange { public override short Index { get { return (short)ServerPacketIds.GainedHonor; } } }
    public sealed class LostHonor : CurrencyChange { public override short Index { get { return (short)ServerPacketIds.LostHonor; } } }
    public sealed class GainedConquest : CurrencyChange { public override short Index { get { return (short)ServerPacketIds.GainedConquest; } } }
    public sealed class LostConquest : CurrencyChange { public override short Index { get { return (short)ServerPacketIds.LostConquest; } } }
    public sealed class GainedValorPoint : CurrencyChange { public override short Index { get { return (short)ServerPacketIds.GainedValorPoint; } } }
    public sealed class LostValorPoint : CurrencyChange { public override short Index { get { return (short)ServerPacketIds.LostValorPoint; } } }
    public sealed class GainedProfession : CurrencyChange { public override short Index { get { return (short)ServerPacketIds.GainedProfession; } } }
    public sealed class LostProfession : CurrencyChange { public override short Index { get { return (short)ServerPacketIds.LostProfession; } } }
}
