/*
 * The server's messages to the HUD: the storage list when storage opens, a player joining or
 * leaving the user's group and the group ending, and the changes of gold and of the other
 * currencies (the weekly ones with their week's total and cap).
 */
using System.IO;

namespace ServerPackets
{
    /// <summary>
    /// The storage list sent when storage opens. Its body is only the item list, so both encoding
    /// and decoding go through UserInformation's shared item routines.
    /// </summary>
    public sealed class UserStorage : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.UserStorage; } }

        /// <summary>
        /// Starts as an empty array rather than null, so a packet written before Storage is
        /// assigned still passes WriteItems an array.
        /// </summary>
        public UserItem[] Storage = new UserItem[0];

        protected override void ReadPacket(BinaryReader reader)
        {
            // Replaces the whole array with what was read, and nothing from an earlier list is
            // kept.
            Storage = UserInformation.ReadItems(reader);
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            UserInformation.WriteItems(writer, Storage);
        }
    }

    public sealed class AddMember : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.AddMember; } }

        /// <summary>
        /// Defaults to an empty string because BinaryWriter.Write(string) throws on null.
        /// </summary>
        public string Name = string.Empty;

        protected override void ReadPacket(BinaryReader reader)
        {
            // BinaryReader.ReadString reads the length prefix that BinaryWriter.Write(string)
            // writes and then the UTF-8 bytes, so both sides must use this pair of calls.
            Name = reader.ReadString();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Name);
        }
    }

    /// <summary>
    /// Same body as AddMember, so only Index tells a removal apart from an addition.
    /// </summary>
    public sealed class DeleteMember : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.DeleteMember; } }

        public string Name = string.Empty;

        protected override void ReadPacket(BinaryReader reader)
        {
            Name = reader.ReadString();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Name);
        }
    }

    /// <summary>
    /// Has no body because the packet id alone signals that the group ended, so both read and write
    /// do nothing.
    /// </summary>
    public sealed class DeleteGroup : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.DeleteGroup; } }

        protected override void ReadPacket(BinaryReader reader)
        {
        }
        protected override void WritePacket(BinaryWriter writer)
        {
        }
    }

    /// <summary>A change of gold or a currency by Amount; the weekly currencies' gains also carry the week's total and cap.</summary>
    public abstract class CurrencyChange : Packet
    {
        /// <summary>
        /// All three fields are sent in every change packet, even for currencies with no weekly
        /// limit.
        /// </summary>
        public uint Amount, WeeklyValue, MaxWeeklyValue;

        protected override void ReadPacket(BinaryReader reader)
        {
            // Fields are read in the same order they are written below. Each is a 4-byte
            // little-endian uint, so the body is always 12 bytes.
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

    /// <summary>
    /// Each subclass only sets Index. Gain and loss packets share the CurrencyChange body, so the
    /// id alone tells the receiver which currency changed and in which direction.
    /// </summary>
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
    /// <summary>
    /// Amount is unsigned, so a loss is signalled by a Lost packet rather than by a negative value.
    /// </summary>
    public sealed class LostProfession : CurrencyChange { public override short Index { get { return (short)ServerPacketIds.LostProfession; } } }
}
