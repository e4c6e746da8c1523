/*
 * Defines the messages the client sends to the server: version checks, keep-alives, a flagged
 * event, disconnect and password change. Each one reads its fields in the order its WritePacket
 * writes them. Two of them treat trailing bytes as optional: the version packets read Time only
 * when bytes remain after the hash, and KeepAlive sets Check only when bytes remain after Time.
 */
using System.IO;
namespace ClientPackets
{
    public sealed class ClientVersion : Packet
    {
        public override short Index { get { return (short)ClientPacketIds.ClientVersion; } }

        public string Version { get; set; }
        public byte[] VersionHash;
        public long Time = -1;

        /// <summary>
        /// The hash length is checked against the bytes left in the stream before reading, so a
        /// negative or oversized length throws InvalidDataException instead of allocating; with 10
        /// bytes left, a length of 16 is rejected. Time is then read only if bytes remain, and
        /// otherwise stays -1.
        /// </summary>
        protected override void ReadPacket(BinaryReader reader)
        {
            Version = reader.ReadString();
            int hashLength = reader.ReadInt32();
            if (hashLength < 0 || hashLength > reader.BaseStream.Length - reader.BaseStream.Position)
                throw new InvalidDataException("Invalid version hash length.");
            VersionHash = reader.ReadBytes(hashLength);
            if (reader.BaseStream.Position != reader.BaseStream.Length)
                Time = reader.ReadInt64();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Version);
            writer.Write(VersionHash.Length);
            writer.Write(VersionHash);
            writer.Write(Time);
        }
    }
    /// <summary>
    /// Same body and parsing as ClientVersion; only Index differs.
    /// </summary>
    public sealed class ClientVersion2 : Packet
    {
        public override short Index { get { return (short)ClientPacketIds.ClientVersion2; } }

        public string Version { get; set; }
        public byte[] VersionHash;
        public long Time = -1;

        protected override void ReadPacket(BinaryReader reader)
        {
            Version = reader.ReadString();
            int hashLength = reader.ReadInt32();
            if (hashLength < 0 || hashLength > reader.BaseStream.Length - reader.BaseStream.Position)
                throw new InvalidDataException("Invalid version hash length.");
            VersionHash = reader.ReadBytes(hashLength);
            if (reader.BaseStream.Position != reader.BaseStream.Length)
                Time = reader.ReadInt64();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Version);
            writer.Write(VersionHash.Length);
            writer.Write(VersionHash);
            writer.Write(Time);
        }
    }
    /// <summary>
    /// Has no body, so Index alone carries the message.
    /// </summary>
    public sealed class Disconnect : Packet
    {
        public override short Index { get { return (short)ClientPacketIds.Disconnect; } }

        protected override void ReadPacket(BinaryReader reader)
        {
         
        }
        protected override void WritePacket(BinaryWriter writer)
        {
          
        }
    }
    public sealed class KeepAlive : Packet
    {
        public override short Index { get { return (short)ClientPacketIds.KeepAlive; } }
        public long Time;
        public string Param = "";
        public bool Check;

        /// <summary>
        /// Check becomes true only if any bytes remain after Time. WritePacket always appends a
        /// true byte, so a message written by this class is read with Check set, while a body that
        /// ends at Time leaves Check false.
        /// </summary>
        protected override void ReadPacket(BinaryReader reader)
        {
            Param = reader.ReadString();
            Time = reader.ReadInt64();
            if (reader.BaseStream.Position != reader.BaseStream.Length)
                Check = true;
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Param);
            writer.Write(Time);
            writer.Write(true);
        }
    }
    /// <summary>
    /// Sends a name, a process name and a UInt32 object index, in that order.
    /// </summary>
    public sealed class FlagEvent : Packet
    {
        public string Name;
        public string ProcessName;
        public uint ObjectIndex;
        public override short Index { get { return (short)ClientPacketIds.FlagEvent; } }
        protected override void ReadPacket(BinaryReader reader)
        {
            Name = reader.ReadString();
            ProcessName = reader.ReadString();
            ObjectIndex = reader.ReadUInt32();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Name);
            writer.Write(ProcessName);
            writer.Write(ObjectIndex);
        }
    }
    #region Account
    /// <summary>
    /// Sends the account id, the current password and the new password as three length-prefixed
    /// strings, in that order.
    /// </summary>
    public sealed class ChangePassword : Packet
    {
        public override short Index
        {
            get { return (short)ClientPacketIds.ChangePassword; }
        }

        public string AccountID = string.Empty;
        public string CurrentPassword = string.Empty;
        public string NewPassword = string.Empty;

        protected override void ReadPacket(BinaryReader reader)
        {
            AccountID = reader.ReadString();
            CurrentPassword = reader.ReadString();
            NewPassword = reader.ReadString();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(AccountID);
            writer.Write(CurrentPassword);
            writer.Write(NewPassword);
        }
    }
    #endregion
}
