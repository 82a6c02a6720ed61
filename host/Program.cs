// The console host: starts the stand-in game server in this process on a free loopback port (from the
// seed file given as the argument, if any), runs the game against it from scene 0 and reads player
// commands from standard input, one a line.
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
            TextWriter output = Console.Out;
            Console.SetOut(Console.Error);
            var game = new GameHost();
            output.WriteLine(game.Start(GameHost.StartServer(args.Length > 0 ? args[0] : null)));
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
