/*
 * Drains the client's private static send queue by reflection so tests can inspect queued packets;
 * each call empties it, so a later call returns only newer packets.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using Client.MirNetwork;

internal static class SentPackets
{
    /// <summary>Takes what Network.Enqueue queued for the server.</summary>
    public static List<Packet> Sent()
    {
        var queue = (ConcurrentQueue<Packet>)typeof(Network).GetField("SendList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        var sent = new List<Packet>();
        while (queue.TryDequeue(out Packet p)) sent.Add(p);
        return sent;
    }
}
