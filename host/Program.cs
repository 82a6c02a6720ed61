// The console host: starts the stand-in game server in this process on a free loopback port, runs
// the game against it from scene 0 (optional arguments: a device id to play as, a .json seed file for the server, and a platform to run as, e.g. WebGLPlayer) and reads player commands from standard input, one a line.
// Command results go to standard output, the game's own log to standard error.
using System;
using System.IO;
using UnityEngine;

namespace GameRunner
{
    static class Program
    {
        static void Main(string[] args)
        {
            string seed = null;
            foreach (string arg in args)
                if (arg.EndsWith(".json")) seed = arg;
                else if (Enum.IsDefined(typeof(RuntimePlatform), arg)) Host.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), arg);
                else PlayerPrefs.SetString("DeviceId", arg);
            TextWriter output = Console.Out;
            Console.SetOut(Console.Error);
            var game = new GameHost();
            output.WriteLine(game.Start(GameHost.StartServer(seed)));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string result = game.Command(line);
                if (result == null) break;
                output.WriteLine(result);
                if (Host.QuitRequested) break;
            }
        }
    }
}
