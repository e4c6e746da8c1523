/*
 * Packet with no fields; both read and write overrides are empty, so sending it is itself the
 * request.
 */
using System.IO;

namespace ClientPackets;

public sealed class RequestAchievements : Packet
{
    public override short Index => (short)ClientPacketIds.RequestAchievements;

    protected override void ReadPacket(BinaryReader reader)
    {
    }

    protected override void WritePacket(BinaryWriter writer)
    {
    }
}
