/*
 * The base of every packet, and the one wire format both sides use. A frame is a 32-bit length
 * (the whole frame, these four bytes included), the 16-bit id from Index, then the body that
 * WritePacket writes. A frame is read back by its id into the class of that id in ServerPackets
 * (what the server sends) or ClientPackets (what the client sends).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public abstract class Packet
{
    public abstract short Index { get; }

    protected abstract void ReadPacket(BinaryReader reader);
    protected abstract void WritePacket(BinaryWriter writer);

    private static readonly Dictionary<short, Type> ServerTypes = TypesOf("ServerPackets"), ClientTypes = TypesOf("ClientPackets");

    private static Dictionary<short, Type> TypesOf(string ns)
    {
        var types = new Dictionary<short, Type>();
        foreach (Type type in typeof(Packet).Assembly.GetTypes().Where(t => t.Namespace == ns && !t.IsAbstract && typeof(Packet).IsAssignableFrom(t)))
            types[((Packet)Activator.CreateInstance(type)).Index] = type;
        return types;
    }

    public byte[] GetPacketBytes()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            writer.Write(0);
            writer.Write(Index);
            WritePacket(writer);
            writer.Flush();
            stream.Position = 0;
            writer.Write((int)stream.Length);
            return stream.ToArray();
        }
    }

    /// <summary>
    /// Reads every whole frame at the front of data, leaving in data what is left of a frame.
    /// </summary>
    public static List<Packet> ReceiveAll(ref byte[] data, bool fromServer)
    {
        List<Packet> packets = new List<Packet>();
        // Receive hands back null both for a frame it skips and for a part-frame, which alone
        // leaves data as it was.
        for (int length = -1; length != data.Length;)
        {
            length = data.Length;
            Packet p = Receive(data, fromServer, out data);
            if (p != null) packets.Add(p);
        }
        return packets;
    }

    /// <summary>
    /// Reads the first whole frame of data into a packet of the side given by fromServer and hands
    /// back in extra what follows it. With less than one whole frame it returns null and extra is
    /// data unchanged; a frame whose id no class of that side takes is skipped and null returned.
    /// </summary>
    public static Packet Receive(byte[] data, bool fromServer, out byte[] extra)
    {
        extra = data;
        if (data.Length < 6) return null;
        int length = BitConverter.ToInt32(data, 0);
        if (length < 6) throw new InvalidDataException("Invalid packet length.");
        if (data.Length < length) return null;
        extra = new byte[data.Length - length];
        Buffer.BlockCopy(data, length, extra, 0, extra.Length);

        using (MemoryStream stream = new MemoryStream(data, 6, length - 6))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            if (!(fromServer ? ServerTypes : ClientTypes).TryGetValue(BitConverter.ToInt16(data, 4), out Type type)) return null;
            Packet packet = (Packet)Activator.CreateInstance(type);
            packet.ReadPacket(reader);
            return packet;
        }
    }
}
