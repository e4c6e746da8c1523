/*
 * The connection to the game server: one TCP connection to Settings.IPAddress:Settings.Port.
 * Connect opens it (closing any earlier one) on a background thread, which sends C.ClientVersion
 * first and then reads each frame into its ServerPackets class. Process, called once a frame on
 * the window's thread, sends what Enqueue queued (a C.KeepAlive every few seconds among it) and
 * hands each received packet to the active scene. Item infos, which the server sends before the
 * user's information, are kept for the game scene, which the user's information starts when it is
 * not running yet.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Client.MirScenes;
using C = ClientPackets;

namespace Client.MirNetwork
{
    public static class Network
    {
        private const long KeepAliveDelay = 5000;

        private static TcpClient _client;
        private static volatile NetworkStream _stream;
        private static readonly ConcurrentQueue<Packet> SendList = new ConcurrentQueue<Packet>(), ReceiveList = new ConcurrentQueue<Packet>();
        private static long _nextKeepAlive;

        public static void Connect()
        {
            _client?.Close();
            _stream = null;
            // What the earlier connection read is not handed on.
            while (ReceiveList.TryDequeue(out _)) { }
            TcpClient client = _client = new TcpClient { NoDelay = true };
            Enqueue(new C.ClientVersion { Version = "1.0", VersionHash = new byte[0] });
            new Thread(() => Receive(client)) { IsBackground = true }.Start();
        }

        public static void Enqueue(Packet p)
        {
            SendList.Enqueue(p);
        }

        private static void Receive(TcpClient client)
        {
            try
            {
                client.Connect(Settings.IPAddress, Settings.Port);
                NetworkStream stream = _stream = client.GetStream();
                byte[] buffer = new byte[8 * 1024], data = new byte[0];
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    data = data.Concat(buffer.Take(count)).ToArray();
                    foreach (Packet p in Packet.ReceiveAll(ref data, true))
                        if (_client == client) ReceiveList.Enqueue(p);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException)
            {
                Console.WriteLine("Network: " + ex.Message);
            }
            Disconnect(client);
        }

        private static void Disconnect(TcpClient client)
        {
            if (_client != client) return;
            _stream = null;
            client.Close();
        }

        public static void Process()
        {
            while (ReceiveList.TryDequeue(out Packet p))
            {
                if (p is ServerPackets.NewItemInfo info) GameScene.ItemInfoList.Add(info.Info);
                else if (p is ServerPackets.UserInformation && !(MirScene.ActiveScene is GameScene)) MirScene.ActiveScene = new GameScene();
                MirScene.ActiveScene?.ProcessPacket(p);
            }

            NetworkStream stream = _stream;
            if (stream == null) return;

            if (CMain.Time >= _nextKeepAlive)
            {
                _nextKeepAlive = CMain.Time + KeepAliveDelay;
                Enqueue(new C.KeepAlive { Time = CMain.Time });
            }

            try
            {
                while (SendList.TryDequeue(out Packet p))
                {
                    byte[] bytes = p.GetPacketBytes();
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (IOException ex)
            {
                Console.WriteLine("Network: " + ex.Message);
                Disconnect(_client);
            }
        }
    }
}
