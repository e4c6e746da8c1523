/*
 * Describes moving a shard between grids. It sends the source and target grid types as single
 * bytes, two 64-bit unique IDs, a socket Guid, a target index and a success flag.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class MoveSocketShard : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.MoveSocketShard; } }

        /// <summary>
        /// GridTo is declared first, but both serializers put GridFrom on the wire first, so keep
        /// read and write in step if the order changes.
        /// </summary>
        public MirGridType GridTo, GridFrom;
        public ulong ShardUniqueID, ItemUniqueID;
        public System.Guid SocketId = System.Guid.Empty;
        public int ToIndex;
        public bool Success;

        protected override void ReadPacket(BinaryReader reader)
        {
            GridFrom = (MirGridType)reader.ReadByte();
            GridTo = (MirGridType)reader.ReadByte();
            ShardUniqueID = reader.ReadUInt64();
            ItemUniqueID = reader.ReadUInt64();
            // The Guid travels as the 16 raw bytes from ToByteArray, and a short read makes this
            // constructor throw.
            SocketId = new System.Guid(reader.ReadBytes(16));
            ToIndex = reader.ReadInt32();
            Success = reader.ReadBoolean();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write((byte)GridFrom);
            writer.Write((byte)GridTo);
            writer.Write(ShardUniqueID);
            writer.Write(ItemUniqueID);
            writer.Write(SocketId.ToByteArray());
            writer.Write(ToIndex);
            writer.Write(Success);
        }
    }
}
