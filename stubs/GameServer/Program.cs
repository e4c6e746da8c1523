/*
 * Starts the game-server stand-in (see Server.cs): GameServer.exe [scenario file] [port]. The
 * scenario defaults to scenario.json beside the exe and the port to the client's Settings.Port.
 * Each line typed on the input names a scenario entry to send to the connected clients; when the
 * input ends it goes on serving until it is stopped.
 */
using System;
using System.IO;
using System.Threading;
using Client;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string scenario = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scenario.json");
            Server server = new Server(JObject.Parse(File.ReadAllText(scenario)), args.Length > 1 ? int.Parse(args[1]) : Settings.Port);
            server.Start();
            for (string line; (line = Console.ReadLine()) != null;)
                if (line.Trim().Length > 0) server.SendToAll(line.Trim());
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
