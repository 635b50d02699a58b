/*
 * Runs the network layer's HTTP client against an in-process GameServer on a free loopback port,
 * stepping the engine frame by frame until a callback fires or a window changes. Scene builds the
 * loading mask and the CueWindow prompt and points both UNITY_SERVER and the helper at the port,
 * so it runs before each Post. RunUntil polls a condition with a bounded number of frames. The
 * tests cover a normal round trip, a request that fails while nothing listens and is resent
 * through the prompt's OK button once a server starts, and an answer from a page outside the
 * protocol, which also ends in the prompt.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The network: UnityHttpHelper's requests reach the game server stand-in (in-process) and its answers come back;
// a request that failed opens CueWindow with its packet, and the player sends it again.
public class NetworkTests
{
    static int FreePort()
    {
        // Binding port 0 makes the OS pick an unused port; it is read back and the listener
        // released so GameServer can bind the same number.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>The scene objects the network layer uses: the waiting mask and the prompt.</summary>
    internal static void Scene(int port)
    {
        // The environment variable and the helper's base URL carry the same port, so the layer
        // reaches the test's server whichever of the two it reads.
        Environment.SetEnvironmentVariable("UNITY_SERVER", "127.0.0.1:" + port);
        Engine.Reset();
        Prefabs.Make("SmallLoading", "SmallLoading");
        GameObject cue = Prefabs.Make("CueWindow", "CueWindow; cueObj=CueInfo");
        // The prompt starts hidden, so the tests can wait for cueObj to become active as the sign
        // that a request failed.
        cue.GetComponent<CueWindow>().cueObj.SetActive(false);
        UnityHttpHelper.InStance().Initialize("http://127.0.0.1:" + port + "/", "KEY_HERE");
    }

    /// <summary>
    /// Each pass runs one 0.1 s engine frame and sleeps 10 ms so the server's thread can answer;
    /// after 500 passes (50 s of game time) it gives up and returns the condition's last value,
    /// which the callers assert true.
    /// </summary>
    internal static bool RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            Engine.Frame(0.1f);
            Thread.Sleep(10);
        }
        return done();
    }

    [Fact]
    public void PostReachesTheServerAndTheAnswerReachesTheCallback()
    {
        int port = FreePort();
        var server = new GameServer();
        server.Start(port);
        try
        {
            Scene(port);
            JObject got = null;
            UnityHttpHelper.InStance().Post(new CSAskLadiesInfo { uid = "net-post" }, 10000, resp => got = resp);
            // The mask is already shown right after Post, before any frame has run, and is hidden
            // again once the answer is handled.
            Assert.True(SmallLoading.GetInit().NetLoadingObj.activeSelf);
            Assert.True(RunUntil(() => got != null));
            Assert.Equal(2005, (int)got["op"]);
            Assert.Equal(2, (int)got["result"]);
            Assert.False(SmallLoading.GetInit().NetLoadingObj.activeSelf);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void FailedRequestOpensCueWindowAndIsSentAgain()
    {
        // No server is started yet, so the first attempt to the free port fails.
        int port = FreePort();
        Scene(port);
        JObject got = null;
        UnityHttpHelper.InStance().Post(new CSAskLadiesInfo { uid = "net-again" }, 10000, resp => got = resp);
        GameObject cueObj = CueWindow.GetInit().cueObj;
        Assert.True(RunUntil(() => cueObj.activeSelf));
        CueInfo cue = CueWindow.GetInit().GetCurrentCue();
        // The prompt keeps the unsent packet, so its op is the request's 2004, and the callback
        // has not run yet.
        Assert.Equal(2004, cue.curNetPacket.op);
        Assert.Null(got);

        var server = new GameServer();
        server.Start(port);
        try
        {
            Engine.Frame(0.1f);
            // OK resends the kept packet to the server now listening; the callback then gets the
            // 2005 answer and the prompt closes.
            cue.okBtn.gameObject.SendMessage("OnClick");
            Assert.True(RunUntil(() => got != null));
            Assert.Equal(2005, (int)got["op"]);
            Assert.False(cueObj.activeSelf);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void AnAnswerThatIsNotTheProtocolsOpensCueWindow()
    {
        int port = FreePort();
        var server = new GameServer();
        server.Start(port);
        try
        {
            Scene(port);
            UnityHttpHelper.InStance().Initialize("http://127.0.0.1:" + port + "/gpconfig.php", "KEY_HERE");     // a page that is not the game's answers
            UnityHttpHelper.InStance().Post(new CSAskLadiesInfo { uid = "net-page" }, 10000, resp => { });
            // A page that answers, but not in the protocol's form, ends the same way as an
            // unreachable server: the prompt opens holding the request's packet.
            Assert.True(RunUntil(() => CueWindow.GetInit().cueObj.activeSelf));
            CueInfo cue = CueWindow.GetInit().GetCurrentCue();
            Assert.Equal(2004, cue.curNetPacket.op);
            Engine.Frame(0.1f);
            cue.cancelBtn.gameObject.SendMessage("OnClick");     // given up: its mask is let go
        }
        finally { server.Stop(); }
    }
}
