// The host's part of Unity: lays out the run folder, makes each scene's root objects, runs frames,
// and turns typed commands into taps and typing on the game's objects.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Player
{
    /// <summary>The root objects of each scene by index, as "name = classes; fields" (the form of Resources/prefabs.txt).</summary>
    public static readonly string[][] Scenes =
    {
        new[] { "MoviePlay = MoviePlay" },
        new[]
        {
            "ServerInfo = ServerInfo", "CueWindow = CueWindow; cueObj=CueInfo; cueObj.active=false", "SmallLoading = SmallLoading",
            "TipsManager = TipsManager; m_TipList=每天登录可以领取体力,完成任务可以获得材料和金币,任务评价达到S可以打开宝箱", "Base = Base; m_Camera=Camera; tag=UI", "Panel-DownLoad = DownLoadWindow",
        },
        new[] { "LevelLoading = LevelLoading; PointSpr=3" },
        new[]
        {
            "Base = Base; m_Girl=ClothingManager+ClothingGetRes; m_Girl.m_PosObj=Animator; m_Camera=Camera; tag=UI",
            "GameData = GameData+GameSystemSettings; tag=GameData", "SmallLoading = SmallLoading",
            "CueWindow = CueWindow; cueObj=CueInfo; cueObj.active=false", "DownResWindow = DownResWindow; InfoObj=DownResInfo",
        },
    };

    /// <summary>The game server's address for ServerInfo, "127.0.0.1:port".</summary>
    public static string Server;

    /// <summary>Lays out the run folder (the game's resources and its table database) and loads scene 0 (the intro movie, which loads scene 1).</summary>
    public static void Start(string runDir, string server)
    {
        // Also exported as UNITY_SERVER, so anything that reads the process environment sees the
        // same address.
        Server = server;
        Environment.SetEnvironmentVariable("UNITY_SERVER", server);
        Engine.Reset();
        Application.root = Path.GetFullPath(runDir);
        Prefabs.Reset();
        PlayerPrefs.Reload();
        // Existing files in the run folder are overwritten, and a missing source folder is
        // skipped.
        Copy(Path.Combine(AppContext.BaseDirectory, "Resources"), Path.Combine(Application.root, "Resources"));
        Copy(Path.Combine(AppContext.BaseDirectory, "StreamingAssets"), Application.streamingAssetsPath);
        GameFiles.MakeDatabase();
        // Set before LoadLevel(0) so the hook is already in place for the first scene.
        Application.sceneLoader = LoadScene;
        Application.LoadLevel(0);
    }

    static void Copy(string from, string to)
    {
        if (!Directory.Exists(from)) return;
        foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            // The relative layout is kept: from/Sub/a.txt goes to to/Sub/a.txt, and its folder is
            // created first.
            string dst = Path.Combine(to, Path.GetRelativePath(from, f));
            Directory.CreateDirectory(Path.GetDirectoryName(dst));
            File.Copy(f, dst, true);
        }
    }

    static void LoadScene(int index)
    {
        foreach (string line in Scenes[index])
        {
            // The name is the text before the first '='. The rest, later '=' included, goes to
            // Prefabs.Make. Example: "CueWindow = CueWindow; cueObj=CueInfo" gives the name
            // "CueWindow".
            string name = line.Substring(0, line.IndexOf('=')).Trim();
            // A ServerInfo that already exists is kept, so loading scene 1 again never makes a
            // second one.
            if (name == "ServerInfo" && ServerInfo.GetInit() != null) continue;
            GameObject go = Prefabs.Make(name, line.Substring(line.IndexOf('=') + 1));
            ServerInfo info = go.GetComponent<ServerInfo>();
            if (info != null)
            {
                // the scene's settings for this run: the server stand-in
                info.m_strServer = "http://" + Server + "/";
                info.m_ResServer = Server;
            }
        }
    }

    /// <summary>Runs frames of a tenth of a second for that many seconds of game time.</summary>
    public static void Run(float seconds)
    {
        // A part of a frame rounds up to a whole frame: 0.05 runs one frame, and zero or a
        // negative time runs none.
        for (float t = 0; t < seconds; t += 0.1f) Engine.Frame(0.1f);
    }

    /// <summary>An active object by its path of names ("Panel-StartWindow/AccountBtn"), or by its own name.</summary>
    public static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go != null) return go;
        string[] parts = path.Split('/');
        // Fallback: the first active object whose full path ends in "/" + path. A bare name also
        // matches any active object with that name.
        return Engine.AllObjects().FirstOrDefault(g => g.activeInHierarchy && PathOf(g).EndsWith("/" + path) || g.activeInHierarchy && g.name == path && parts.Length == 1);
    }

    static string PathOf(GameObject g)
    {
        string p = g.name;
        for (Transform t = g.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
        // Always starts with '/', as in "/Base/Panel-X/Btn", so the suffix match in Find only
        // matches whole names.
        return "/" + p;
    }

    /// <summary>A tap, as NGUI delivers it: OnPress(true), OnPress(false), OnClick.</summary>
    public static bool Click(string path)
    {
        GameObject go = Find(path);
        if (go == null || go.GetComponent<Collider>() is Collider c && !c.enabled) return false;     // a switched-off collider takes no tap
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        // One frame after the click lets whatever the click started run before the next command.
        Engine.Frame(0.1f);
        return true;
    }

    /// <summary>A press held down for that many seconds of game time, then let go (no click).</summary>
    public static bool Hold(string path, float seconds)
    {
        GameObject go = Find(path);
        if (go == null) return false;
        // Unlike Click, there is no collider check and no OnClick.
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Run(seconds);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        return true;
    }

    /// <summary>Closing the app, as a phone does it: it goes to the background (OnApplicationPause), then quits.</summary>
    public static void Quit()
    {
        // ToList takes a snapshot, so objects the handlers make or destroy don't disturb the loop.
        // Each object gets pause and then quit before the next object is reached.
        foreach (GameObject g in Engine.AllObjects().ToList())
        {
            g.SendMessage("OnApplicationPause", true, SendMessageOptions.DontRequireReceiver);
            g.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
        }
        Run(0.5f);
    }

    /// <summary>A key pressed and released within one frame.</summary>
    public static bool Key(KeyCode key)
    {
        // The key is in the released set for exactly one frame.
        Input.released.Add(key);
        Engine.Frame(0.1f);
        Input.released.Clear();
        return true;
    }

    /// <summary>Typing into an input: its label takes the text.</summary>
    public static bool Type(string path, string text)
    {
        GameObject go = Find(path);
        UILabel label = go?.GetComponentInChildren<UILabel>();
        if (label == null) return false;
        // No frame is run; the label text is set directly.
        label.text = text;
        return true;
    }

    /// <summary>The active windows (and the scene's root objects) with the text of their labels, their named sprites (in parentheses) and their buttons.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        // A window is a root object or any object named "Panel-...".
        foreach (GameObject g in Engine.AllObjects().Where(g => g.activeInHierarchy && IsWindow(g.transform)))
        {
            sb.AppendLine(PathOf(g));
            foreach (UILabel l in g.GetComponentsInChildren<UILabel>())
                if (l.text.Length > 0 && WindowOf(l.transform) == g.transform) sb.AppendLine("  " + l.name + ": " + l.text);
            foreach (UISprite s in g.GetComponentsInChildren<UISprite>())
                if (s.spriteName.Length > 0 && WindowOf(s.transform) == g.transform) sb.AppendLine("  " + s.name + " (" + s.spriteName + ")");
            foreach (Collider c in g.GetComponentsInChildren<Collider>())
                if (c.enabled && WindowOf(c.transform) == g.transform) sb.AppendLine("  [" + (c.gameObject == g ? g.name : PathOf(c.gameObject).Substring(PathOf(g).Length + 1)) + "]");
        }
        return sb.ToString();
    }

    static bool IsWindow(Transform t) { return t.parent == null || t.name.StartsWith("Panel-"); }

    static Transform WindowOf(Transform t)
    {
        while (!IsWindow(t)) t = t.parent;
        return t;
    }
}
