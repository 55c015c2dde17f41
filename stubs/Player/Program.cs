// Stand-in for the Unity player, the console: starts the game and reads commands from stdin, one a line.
using System;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        const string Usage = "usage: Player [--resources DIR] [--prefs FILE] [--frame-ms N]\n"
            + "commands (a path with spaces in double quotes): tap <path> | type <path> <text> | swipe <left|right|up|down> | wait <frames> | waitfor <path> [frames] | print | quit";

        public static int Main(string[] args)
        {
            string resources = null;
            int frameMs = 5;
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--resources": resources = value; i++; break;
                    case "--prefs": PlayerPrefs.FilePath = value; i++; break;
                    case "--frame-ms": frameMs = int.Parse(value); i++; break;
                    default: Console.Error.WriteLine(Usage); return 2;
                }
            }
            Host host = new Host(resources) { FrameMs = frameMs };
            host.Start();
            if (!host.WaitFor("LoginWindow"))
                Console.WriteLine("LoginWindow did not show");
            Console.Write(host.Screen());
            string line;
            while (!host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (!Run(host, line.Trim()))
                    break;
            }
            host.Quit();
            return 0;
        }

        /// <summary>Runs one command; false on quit.</summary>
        static bool Run(Host host, string line)
        {
            if (line.Length == 0 || line.StartsWith("#"))
                return true;
            string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            // A path in double quotes is taken whole, spaces and all ("Scroll View/...").
            int open = line.IndexOf(' ') + 1, close = line.IndexOf('"', open + 1);
            if (open > 0 && line[open] == '"' && close > open)
                parts = new[] { parts[0], line.Substring(open + 1, close - open - 1), line.Substring(close + 1).Trim() };
            string arg = parts.Length > 1 ? parts[1] : null;
            int frames;
            switch (parts[0])
            {
                case "tap":
                    if (arg == null || !host.Tap(arg))
                        Console.WriteLine("cannot tap " + arg);
                    break;
                case "type":
                    if (arg == null || !host.Type(arg, parts.Length > 2 ? parts[2] : ""))
                        Console.WriteLine("no input at " + arg);
                    break;
                case "swipe":
                    if (arg == null || !host.Swipe(arg))
                        Console.WriteLine("swipe left, right, up or down");
                    break;
                case "wait":
                    host.Frames(int.TryParse(arg, out frames) ? frames : 1);
                    break;
                case "waitfor":
                    if (arg == null || !host.WaitFor(arg, parts.Length > 2 && int.TryParse(parts[2], out frames) ? frames : 300))
                        Console.WriteLine("timeout waiting for " + arg);
                    break;
                case "print":
                    Console.Write(host.Screen());
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine(Usage);
                    break;
            }
            return true;
        }
    }
}
