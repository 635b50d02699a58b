using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

// A player's run, as the jobs' tests start it: the example program (Unity's part) runs the game on typed commands
// against the server stand-in (in-process), each test in a process and a run folder of its own, as a new launch is.
public abstract class GameTest : IDisposable
{
    protected readonly GameServer server = new GameServer();
    protected readonly string runDir = Path.Combine(Path.GetTempPath(), "dressup-" + Guid.NewGuid().ToString("N"));
    readonly string address;

    protected GameTest()
    {
        // Port 0 lets the system choose a free port. The listener only reads it and is stopped so
        // the server can bind it.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        address = "127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        server.Start(int.Parse(address.Split(':')[1]));
    }

    public void Dispose()
    {
        server.Stop();
        // The folder exists only if a run created it. It is removed with everything inside.
        if (Directory.Exists(runDir)) Directory.Delete(runDir, true);
    }

    /// <summary>The game's log of the last run.</summary>
    protected string log;

    /// <summary>Launches the game, types the commands, and gives back what it printed (its log is kept in log).</summary>
    protected string Play(params string[] commands)
    {
        // The path is quoted so a space in it survives. The server address is the game's only
        // argument.
        var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" " + address)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
        };
        start.Environment["UNITY_RUN_DIR"] = runDir;
        start.Environment["UNITY_LOG"] = "1";
        using (Process game = Process.Start(start))
        {
            // Standard error is read in the background so that a full error pipe can't stall the
            // game while standard output is read to its end.
            var error = game.StandardError.ReadToEndAsync();
            // The appended quit ends the game after the last command, and closing the input marks
            // the end of the commands.
            game.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            game.StandardInput.Close();
            string output = game.StandardOutput.ReadToEnd();
            log = error.Result;
            // Fails the test if the game still runs 60 s after its output closed.
            Assert.True(game.WaitForExit(60000));
            return output;
        }
    }

    protected static readonly string[] ToStartWindow =
    {
        "wait 1", "click Panel-DownLoad/ClosePlacard", "wait 1", "click Panel-GamePlacardWindow/Btn-Close", "wait 5",
    };

    /// <summary>
    /// Returns a new array: first's commands, then more. Neither input is changed.
    /// </summary>
    protected static string[] Then(string[] first, params string[] more)
    {
        var all = new string[first.Length + more.Length];
        first.CopyTo(all, 0);
        more.CopyTo(all, first.Length);
        return all;
    }

    /// <summary>A new player names herself and is given the first mission.</summary>
    protected static readonly string[] NewPlayer = Then(ToStartWindow,
        "click Panel-StartWindow/AccountBtn", "wait 1", "type Panel-UserName/m_Label_Name 小美", "click Panel-UserName/Btn-OK", "wait 5");

    /// <summary>A new player who left the first mission: on the world map, as the README's session ends.</summary>
    protected static readonly string[] OnTheMap = Then(NewPlayer,
        "click Panel-Mission/Btn-Close", "wait 1", "click Panel-MissionExit/Btn-OK", "wait 3");

    /// <summary>What was printed after the last time the text stood in the output (a later window's state).</summary>
    protected static string After(string output, string text)
    {
        // The last occurrence is used, so a panel shown several times is read in its latest state.
        int at = output.LastIndexOf(text);
        Assert.True(at >= 0, "not in the output: " + text);
        return output.Substring(at);
    }
}
