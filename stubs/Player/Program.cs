// Stand-in for the Unity player, the program's start (Unity is the host and is not rebuilt).
// `dotnet run --project stubs/Player -- FRAMES` builds the first scene (StartupScene), runs that many frames
// on the engine stand-in and prints what the scripts log; with NEPTUNE_SERVER unset, the game's server stand-in answers.
// When its standard input is not a terminal, it first runs the commands read from it (taps, typing, waits: see Touches.cs).
using System;
using UnityEngine.StandIn;

namespace Player
{
    static class Program
    {
        static int Main(string[] args)
        {
            int frames = args.Length > 0 ? int.Parse(args[0]) : 300;
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("NEPTUNE_SERVER"))) new Server.LoopbackServer();
            Scenes.Start();
            if (Console.IsInputRedirected) Touches.Run(Console.In);
            Console.WriteLine("[Player] ran " + Engine.Run(frames) + " frames");
            return 0;
        }
    }
}
