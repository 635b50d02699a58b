// The start: plays Unity's part for the game's scripts against the game server stand-in, on typed commands.
//   click PATH        tap an object (a path of names, or its own name)
//   hold PATH SECONDS press an object, keep it pressed that long, then let go
//   type PATH TEXT    type text into an input
//   wait SECONDS      let the game run
//   key NAME          press and release a key (Escape)
//   show              the active windows with their labels' text
//   quit
// Arguments: a port (the server stand-in starts on it), or host:port of a server already running.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string address = args.Length > 0 ? args[0] : "5055";
        GameServer server = null;
        if (!address.Contains(':'))
        {
            server = new GameServer();
            server.Start(int.Parse(address));
            address = "127.0.0.1:" + address;
        }
        if (Environment.GetEnvironmentVariable("UNITY_LOG") == null) Debug.output = null;
        Player.Start(Environment.GetEnvironmentVariable("UNITY_RUN_DIR") ?? "run", address);
        Player.Run(2f);     // the intro movie (a blank placeholder), then a second of the download scene
        Console.WriteLine("ready: click PATH | type PATH TEXT | key NAME | wait SECONDS | show | quit");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            switch (w[0])
            {
                case "click": Console.WriteLine(w.Length > 1 && Player.Click(w[1]) ? "clicked " + w[1] : "no such object"); break;
                case "hold": Console.WriteLine(w.Length > 2 && Player.Hold(w[1], float.Parse(w[2])) ? "held " + w[1] : "no such object"); break;
                case "type": Console.WriteLine(w.Length > 2 && Player.Type(w[1], w[2]) ? "typed" : "no such input"); break;
                case "wait": Player.Run(w.Length > 1 ? float.Parse(w[1]) : 1f); Console.WriteLine("waited"); break;
                case "key": Console.WriteLine(w.Length > 1 && Enum.TryParse(w[1], out KeyCode key) && Player.Key(key) ? "pressed" : "no such key"); break;
                case "show": Console.Write(Player.Show()); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("unknown command"); break;
            }
        }
        Player.Quit();
        server?.Stop();
    }
}
