/*
 * A stand-in for the game server, which this project does not rebuild: a plain console program
 * that speaks the client's own wire format through the client's own packet classes. It listens on
 * the client's Settings.IPAddress at the given port and answers from a scenario (JSON): each entry
 * is a list of server packets, written {"ClassName": {field values}}; the entry "connect" goes to
 * each client that connects, the entry named after a client packet's class answers that packet,
 * and SendToAll sends any entry unasked. It prints each packet it receives and sends, with its
 * fields. It keeps no game state and makes up no replies of its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace GameServer
{
    public class Server
    {
        private static readonly JsonSerializer Reader = new JsonSerializer { ContractResolver = new Resolver() };

        private readonly JObject _scenario;
        private readonly TcpListener _listener;
        private readonly List<NetworkStream> _clients = new List<NetworkStream>();

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public Server(JObject scenario, int port)
        {
            _scenario = scenario;
            _listener = new TcpListener(IPAddress.Parse(Settings.IPAddress), port);
        }

        public void Start()
        {
            _listener.Start();
            Console.WriteLine("Listening on " + _listener.LocalEndpoint);
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    NetworkStream stream = _listener.AcceptTcpClient().GetStream();
                    new Thread(() => Serve(stream)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
        }

        private void Serve(NetworkStream stream)
        {
            Console.WriteLine("Client connected.");
            lock (_clients) _clients.Add(stream);
            Send(stream, "connect");
            try
            {
                byte[] buffer = new byte[8 * 1024], data = new byte[0];
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    data = data.Concat(buffer.Take(count)).ToArray();
                    foreach (Packet p in Packet.ReceiveAll(ref data, false))
                    {
                        Console.WriteLine("<- " + Describe(p));
                        Send(stream, p.GetType().Name);
                    }
                }
            }
            catch (IOException ex)
            {
                Console.WriteLine(ex.Message);
            }
            lock (_clients) _clients.Remove(stream);
            Console.WriteLine("Client disconnected.");
        }

        public void SendToAll(string entry)
        {
            if (_scenario[entry] == null) Console.WriteLine("The scenario has no entry " + entry);
            lock (_clients)
                foreach (NetworkStream stream in _clients)
                    Send(stream, entry);
        }

        private void Send(NetworkStream stream, string entry)
        {
            if (!(_scenario[entry] is JArray packets)) return;
            foreach (JProperty item in packets.Children<JObject>().SelectMany(o => o.Properties()))
            {
                Type type = typeof(Packet).Assembly.GetType("ServerPackets." + item.Name);
                if (type == null)
                {
                    Console.WriteLine("No server packet class " + item.Name);
                    continue;
                }
                Packet p = (Packet)item.Value.ToObject(type, Reader);
                byte[] bytes = p.GetPacketBytes();
                lock (stream) stream.Write(bytes, 0, bytes.Length);
                Console.WriteLine("-> " + Describe(p));
            }
        }

        private static string Describe(Packet p)
        {
            return p.GetType().Name + " " + JsonConvert.SerializeObject(p);
        }

        /// <summary>
        /// Builds a record that has no parameterless constructor (such as UserItem) with its
        /// constructor that reads no BinaryReader, from the JSON values named like its parameters.
        /// </summary>
        private class Resolver : DefaultContractResolver
        {
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                ConstructorInfo constructor = objectType.GetConstructors().FirstOrDefault(c => c.GetParameters().All(p => p.ParameterType != typeof(BinaryReader)));
                if (contract.DefaultCreator != null || constructor == null) return contract;
                contract.OverrideCreator = values => constructor.Invoke(values);
                foreach (JsonProperty parameter in CreateConstructorParameters(constructor, contract.Properties))
                    contract.CreatorParameters.Add(parameter);
                return contract;
            }
        }
    }
}
