// The start: plays Unity's part for the game's scripts against the game server stand-in, on typed commands.
//   click PATH        tap an object (a path of names, or its own name)
//   type PATH TEXT    type text into an input
//   wait SECONDS      let the game run
//   show              the active windows with their labels' text
//   quit
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5055;
        var server = new GameServer();
        server.Start(port);
        if (Environment.GetEnvironmentVariable("UNITY_LOG") == null) Debug.output = null;
        Player.Start("run", "127.0.0.1:" + port);
        Player.Run(1f);
        Console.WriteLine("ready: click PATH | type PATH TEXT | wait SECONDS | show | quit");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            switch (w[0])
            {
                case "click": Console.WriteLine(w.Length > 1 && Player.Click(w[1]) ? "clicked " + w[1] : "no such object"); break;
                case "type": Console.WriteLine(w.Length > 2 && Player.Type(w[1], w[2]) ? "typed" : "no such input"); break;
                case "wait": Player.Run(w.Length > 1 ? float.Parse(w[1]) : 1f); Console.WriteLine("waited"); break;
                case "show": Console.Write(Player.Show()); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("unknown command"); break;
            }
        }
        server.Stop();
    }
}
