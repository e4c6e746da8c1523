/*
 * Fieldless packet; its empty read and write overrides mean its Index alone distinguishes it.
 */
using System.IO;

namespace ClientPackets;

public sealed class RequestMilestones : Packet
{
    public override short Index => (short)ClientPacketIds.RequestMilestones;

    protected override void ReadPacket(BinaryReader reader)
    {
    }

    protected override void WritePacket(BinaryWriter writer)
    {
    }
}
