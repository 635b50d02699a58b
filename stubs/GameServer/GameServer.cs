// The game server stand-in (not the game's server; a plain stand-in for runs and tests).
// A small HTTP server on 127.0.0.1:
//   GET  .../gpconfig.php, WebConfig.php (DownLoadWindow's configuration page) -> base64 of {"main_server": "http://127.0.0.1:PORT/"}
//   other .php (the platform's session check): 403, platform sign-in refused (the guest login works)
//   GET  .../asset/android/N-android.patch -> the resource patch (seed.json "resource": version and files), in the
//        layout of the game's PatchFileParser: int32 header length, PatchFileFormat header (BinaryFormatter), the files
//   GET  .../DownList/NAME.txt -> a pack's list for DownResWindow (seed.json "downloads": its size, then its files, one a line);
//        .../Res/FILE -> a file of a pack (art: a blank placeholder)
//   POST (the game protocol, as UnityHttpHelper sends it) body = Encrypt.EncryptDES({"sn":N,"op":OP,"data":{request}}, key)
//        answer = Encrypt.EncryptDES(JSON of the SC* class whose op is OP + 1, key)
//   Each answer has the SC class's fields (defaults), the request's fields where the names match, world data from
//   seed.json beside it, "result": 2 (success), then the answer's own rule: a method named after the SC class (in this
//   file or a Rules*.cs beside it) that may change the player's record and the answer; last, the record's name, gold,
//   gem, power, powermax, vip and pos (kept in memory per uid for the run) where the answer still has its blank.
//   Prices and rewards come from the game's table data (src/StreamingAssets/etc.sql, read through Rows) where a table holds them.
//   Login answers 7 (new player: give a name) until the player was created, 5 to a game older than seed.json "client".
//   Payments answer 1 (unpaid).
//   Op 9901 (CSAskRequestAgain) re-sends a request; an already answered one gets the same answer again.
// Start: dotnet run --project stubs/GameServer -- PORT [KEY]     (tests: new GameServer().Start(port); Stop())
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Mono.Data.Sqlite;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    const int Success = 2, NewPlayer = 7, TooOld = 5, Unpaid = 1, ResUpdate = 48;

    partial class Player
    {
        public string uid, name = string.Empty;
        public int gold, gem, power, powermax, vip, pos;
        public long create;     // when the lady was created (unix seconds)
        public SortedDictionary<int, int> clothes = new SortedDictionary<int, int>();
        public SortedDictionary<int, int> materials = new SortedDictionary<int, int>();
        public SortedDictionary<int, int> missions = new SortedDictionary<int, int>();
        public List<int> resprizes = new List<int>();     // the packs whose download prize was claimed
    }

    public string Keys = "KEY_HERE";
    public int Port { get; private set; }
    HttpListener listener;
    Thread thread;
    readonly object gate = new object();
    /// <summary>The world data (seed.json), read at construction; a test may change it before it starts.</summary>
    public readonly JObject Seed;
    readonly Dictionary<int, Type> answers = new Dictionary<int, Type>();
    readonly HashSet<int> requests = new HashSet<int>();
    readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
    readonly SqliteConnection tables = new SqliteConnection("Data Source=:memory:");    // the game's table data
    readonly Dictionary<long, (string request, string answer)> answered = new Dictionary<long, (string, string)>();
    string session = string.Empty;      // the uid of the last login: requests without a uid are that player's
    static readonly MethodInfo encrypt = typeof(GameAssumpsit).Assembly.GetType("Encrypt").GetMethod("EncryptDES");
    static readonly MethodInfo decrypt = typeof(GameAssumpsit).Assembly.GetType("Encrypt").GetMethod("DecryptDES");

    public GameServer()
    {
        Seed = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
        tables.Open();
        using (var command = new SqliteCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "etc.sql")), tables))
            command.ExecuteNonQuery();
        // the answers: every SC class of the game, by its op code
        foreach (Type t in typeof(GameAssumpsit).Assembly.GetTypes())
        {
            if (!t.IsSubclassOf(typeof(GameAssumpsit)) || t.GetConstructor(Type.EmptyTypes) == null) continue;
            int op;
            try { op = ((GameAssumpsit)Activator.CreateInstance(t)).op; }
            catch (TargetInvocationException) { continue; }
            if (t.Name.StartsWith("CS") && !t.Name.StartsWith("CSRet")) requests.Add(op);
            else if ((t.Name.StartsWith("SC") || t.Name.StartsWith("CSRet")) && !answers.ContainsKey(op)) answers[op] = t;
        }
    }

    public static void Main(string[] args)
    {
        var server = new GameServer();
        if (args.Length > 1) server.Keys = args[1];
        server.Start(args.Length > 0 ? int.Parse(args[0]) : 10866);
        Console.WriteLine("game server stand-in on http://127.0.0.1:" + server.Port + "/ (Enter stops it)");
        Console.ReadLine();
        server.Stop();
    }

    public void Start(int port)
    {
        Port = port;
        listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        thread = new Thread(Serve) { IsBackground = true };
        thread.Start();
    }

    public void Stop()
    {
        listener.Close();
        thread.Join();
    }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (Exception) { return; }     // stopped
            string text;
            int status = 200;
            byte[] bytes = null;
            try
            {
                string path = ctx.Request.Url.AbsolutePath;
                if (path.EndsWith("config.php", StringComparison.OrdinalIgnoreCase))      // gpconfig.php, WebConfig.php
                {
                    var config = new JObject { ["main_server"] = "http://127.0.0.1:" + Port + "/" };
                    text = Convert.ToBase64String(Encoding.UTF8.GetBytes(config.ToString(Formatting.None)));
                }
                else if (path.EndsWith(".php")) { status = 403; text = "sign-in refused"; }   // the platform's session check
                else if (ctx.Request.HttpMethod == "POST")
                {
                    string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    lock (gate) text = Crypt(encrypt, Answer(JObject.Parse(Crypt(decrypt, body))).ToString(Formatting.None));
                }
                else if (path.EndsWith(".patch")) { bytes = Patch(); text = null; }     // the resource update
                else if (path.Contains("/DownList/") || path.Contains("/Res/")) text = Download(path, ref status);   // the packs' download server
                else { status = 404; text = "no such file"; }   // no resource files: art is a placeholder
            }
            catch (Exception ex) { status = 500; text = ex.Message; }
            bytes = bytes ?? Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    string Crypt(MethodInfo m, string s) { return (string)m.Invoke(null, new object[] { s, Keys }); }

    JObject Answer(JObject wire)
    {
        long sn = (long)wire["sn"];
        var req = (JObject)wire["data"];
        if ((int)wire["op"] == 9901)       // CSAskRequestAgain: paras is the request sent before
        {
            string paras = (string)req["paras"];
            if (answered.TryGetValue(sn, out var done) && done.request == paras) return JObject.Parse(done.answer);
            req = JObject.Parse(paras);
        }
        JObject resp = Handle(req);
        answered[sn] = (req.ToString(Formatting.None), resp.ToString(Formatting.None));
        return resp;
    }

    JObject Handle(JObject req)
    {
        int op = (int)req["op"] + 1;
        while (requests.Contains(op) && !answers.ContainsKey(op)) op++;    // 2600 and 2601 are both answered by 2602
        Type type = answers.TryGetValue(op, out Type t) ? t : null;
        JObject resp = type != null ? JObject.FromObject(Activator.CreateInstance(type)) : new JObject { ["op"] = op };
        string name = type != null ? type.Name : "SC" + op;

        string uid = (string)(req["uid"] ?? req["askeruid"] ?? req["puid"]);
        if (string.IsNullOrEmpty(uid)) uid = session;
        if (!players.TryGetValue(uid, out Player p))
        {
            p = Seed["player"].ToObject<Player>();
            p.uid = uid;
            players[uid] = p;
        }

        // the request's own fields, the world's data, then the answer's own rule; last, the player's record where they left a blank
        JObject blank = (JObject)resp.DeepClone();
        foreach (JProperty f in req.Properties())
            if (f.Name != "op" && resp[f.Name] != null) resp[f.Name] = f.Value;
        if (Seed["answers"][name] is JObject world)
            foreach (JProperty f in world.Properties()) resp[f.Name] = f.Value.DeepClone();
        resp["result"] = Success;
        MethodInfo rule = typeof(GameServer).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
        if (rule != null)
        {
            try { rule.Invoke(this, new object[] { req, resp, p }); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }
        var record = JObject.FromObject(p);
        foreach (string f in new[] { "name", "gold", "gem", "power", "powermax", "vip", "pos" })
            if (resp[f] is JValue && req[f] == null && JToken.DeepEquals(resp[f], blank[f])) resp[f] = record[f];
        return resp;
    }

    // the answers' own rules (req: the request, resp: the answer so far, p: the player's record)
    void SCLoginResult(JObject req, JObject resp, Player p)
    {
        session = p.uid;
        // a game older than the server's client version must be downloaded anew
        resp["result"] = new Version((string)req["version"]) < new Version((string)Seed["client"]) ? TooOld
            : p.name == string.Empty ? NewPlayer : Success;
    }

    void SCRetCreateLady(JObject req, JObject resp, Player p)
    {
        p.name = (string)req["name"];
        p.create = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        foreach (JToken cloth in Seed["lady"]["clothes"]) Add(p.clothes, (int)cloth, 1);     // a new lady's first wardrobe
    }

    void SCRetBuyDepotCloth(JObject req, JObject resp, Player p)
    {
        // the garment's price from the attire table (DBuyMoneyType: gold 1 or gems 2); a VIP exchange asks the VIP level it names
        JObject cloth = Rows("SELECT DBuyMoneyType, DBuyPrice, CanSale FROM attire WHERE ID = " + (int)req["cloth"]).FirstOrDefault();
        int type = cloth == null ? 0 : (int)cloth["DBuyMoneyType"];
        if (cloth == null || (int)cloth["CanSale"] != 1 || p.vip < (int)req["vip"]) resp["result"] = (int)Notice.ENotice_Failed;
        else if (!Pay(p, type, (int)cloth["DBuyPrice"]))
            resp["result"] = (int)(type == (int)EGameItemType.EITEM_TYPE_GEM ? Notice.ENotice_NotEnoughGems : Notice.ENotice_NotEnoughtGold);
        else Add(p.clothes, (int)req["cloth"], 1);
        resp["gold"] = p.gold;
        resp["gem"] = p.gem;
    }

    void SCRetUpdatePrize(JObject req, JObject resp, Player p)
    {
        p.resprizes.Add((int)req["resid"]);
        foreach (JToken prize in resp["prize"]) Give(p, (int)prize["type"], (int)prize["param"]);
    }

    void SCRetClothDepotInitialize(JObject req, JObject resp, Player p) { resp["info"] = Assets(p.clothes); }

    void SCRetMaterialDepotInitialize(JObject req, JObject resp, Player p) { resp["info"] = Assets(p.materials); }

    void SCRetMissionInitialize(JObject req, JObject resp, Player p)
    {
        resp["info"] = new JArray(p.missions.Select(m => new JObject { ["id"] = m.Key, ["score"] = m.Value, ["ts"] = 0 }));
    }

    void SCMissionRanking(JObject req, JObject resp, Player p)
    {
        var ranking = ((JArray)resp["ranking"]).Select(r => (JObject)r).Where(r => (string)r["uid"] != p.uid).ToList();
        if (p.missions.TryGetValue((int)req["mission"], out int mine))
            ranking.Add(new JObject { ["uid"] = p.uid, ["name"] = p.name, ["score"] = mine });
        ranking = ranking.OrderByDescending(r => (int)r["score"]).ToList();
        resp["ranking"] = new JArray(ranking);
        resp["srank"] = ranking.FindIndex(r => (string)r["uid"] == p.uid) + 1;
    }

    void SCRetGameVersion(JObject req, JObject resp, Player p)
    {
        if ((int)req["resource"] >= (int)Seed["resource"]["version"]) return;
        // an older resource version gets the patch to the server's
        byte[] patch = Patch();
        resp["result"] = ResUpdate;
        resp["url"] = "127.0.0.1:" + Port;
        resp["size"] = (patch.Length + 1023) / 1024;
        resp["sum"] = Utils.CalcMD5FromMemory(patch);
        resp["ver"] = req["version"];
        resp["type"] = "patch";
    }

    void SCRetLadiesInfo(JObject req, JObject resp, Player p)
    {
        // the login's whole record: the seed's template, the player's own parts
        resp["create"] = p.create;
        resp["clothdepot"]["info"] = Assets(p.clothes);
        resp["material"]["info"] = new JObject(p.materials.Select(m => new JProperty(m.Key.ToString(), new JObject { ["id"] = m.Key, ["num"] = m.Value })));
        resp["mission"]["info"] = new JArray(p.missions.Select(m => new JObject { ["id"] = m.Key, ["score"] = m.Value }));
        resp["mission"]["chestinfo"] = Seed["chests"];
        resp["mission"]["chest"] = new JArray(p.chests);
        resp["mission"]["opinfo"] = Seed["outposts"];
        resp["mission"]["outpust"] = new JArray(p.outposts);
        MissionRecord((JObject)resp["mission"], p);
        resp["achi"] = new JObject { ["infos"] = Taken(p.achieves), ["cens"] = new JArray(Census(p)) };
        resp["suit"]["info"] = Taken(p.suits);
        resp["vipinfo"]["lv"] = p.vip;
        Wardrobe(resp, p);
        resp["vipinfo"]["cur"] = resp["vipinfo"]["newcur"] = p.rmb;
        resp["vipinfo"]["goodsRecord"] = new JArray(p.packs);
        resp["share"] = p.sharelast == Today ? p.shares : 0;
        resp["resprizes"] = new JArray(p.resprizes);
        resp["chall"]["avt"] = p.challavt;
        resp["chall"]["score"] = p.challscore;
        if (p.floor != 0) resp["shop"]["floor"] = p.floor;     // the shop's refit (RulesShop.cs)
        if (p.carpet != 0) resp["shop"]["carpet"] = p.carpet;
        EnlivenToday(p);
        resp["enlive"]["val"] = p.enlive;
        resp["enlive"]["status"] = new JArray(p.enlivestatus);
        resp["enlive"]["prize"] = p.enliveprize;
        resp["week"] = p.weeklast == Today ? 0 : 1;     // the 7-day login prize is still to be signed today
        resp["oncelist"] = new JArray(p.weal);
        resp["vipcard"] = new JObject { ["vipCardDay"] = p.cardday, ["vipCardReward"] = p.cardlast == Today ? 1 : 0 };
        resp["monthcard"] = new JObject { ["monthCardDay"] = p.card50day, ["monthCardReward"] = p.card50last == Today ? 1 : 0 };
    }

    // shared by the rules

    /// <summary>Rows of the game's table data (src/StreamingAssets/etc.sql), each by its column names.</summary>
    List<JObject> Rows(string sql)
    {
        var rows = new List<JObject>();
        using (var command = new SqliteCommand(sql, tables))
        using (SqliteDataReader reader = command.ExecuteReader())
            while (reader.Read())
            {
                var row = new JObject();
                for (int i = 0; i < reader.FieldCount; i++) row[reader.GetName(i)] = reader.IsDBNull(i) ? null : JToken.FromObject(reader.GetValue(i));
                rows.Add(row);
            }
        return rows;
    }

    /// <summary>What an ItemDesc gives the player: gold, gems or power by its high half; a material or a garment by its id (high half) and count (low half).</summary>
    static void Give(Player p, int type, int param)
    {
        int high = param >> 11, low = param & ((1 << 11) - 1);
        switch ((EGameItemType)type)
        {
            case EGameItemType.EITEM_TYPE_MONEY: p.gold += high; break;
            case EGameItemType.EITEM_TYPE_GEM: p.gem += high; break;
            case EGameItemType.EITEM_TYPE_POWER: p.power += high; break;
            case EGameItemType.EITEM_TYPE_POWERLIMIT: p.powermax += high; break;
            case EGameItemType.EITEM_TYPE_MATERIAL: Add(p.materials, high, low); break;
            case EGameItemType.EITEM_TYPE_ATTIRE: Add(p.clothes, high, Math.Max(low, 1)); break;
        }
    }

    /// <summary>Takes a price in gold, gems or power (EGameItemType); false, and nothing taken, when the player has too little.</summary>
    static bool Pay(Player p, int type, int price)
    {
        switch ((EGameItemType)type)
        {
            case EGameItemType.EITEM_TYPE_MONEY: if (p.gold < price) return false; p.gold -= price; return true;
            case EGameItemType.EITEM_TYPE_GEM: if (p.gem < price) return false; p.gem -= price; return true;
            case EGameItemType.EITEM_TYPE_POWER: if (p.power < price) return false; p.power -= price; return true;
        }
        return false;
    }

    /// <summary>Adds to (or, with a negative count, takes from) what the player owns of an id; none left, the id goes.</summary>
    static void Add(SortedDictionary<int, int> owned, int id, int num)
    {
        owned[id] = (owned.TryGetValue(id, out int n) ? n : 0) + num;
        if (owned[id] <= 0) owned.Remove(id);
    }

    /// <summary>The resource patch: the int32 length of the PatchFileFormat header, the header, then the files one after another.</summary>
    byte[] Patch()
    {
        var format = new PatchFileFormat { version = Seed["resource"]["version"].ToString() };
        var content = new MemoryStream();
        foreach (JProperty f in ((JObject)Seed["resource"]["files"]).Properties())
        {
            byte[] file = Encoding.UTF8.GetBytes((string)f.Value);
            format.files.Add(new PatchFileFormat.PatchFileInfo { offset = (int)content.Length, length = file.Length, name = f.Name, md5 = Utils.CalcMD5FromMemory(file) });
            content.Write(file, 0, file.Length);
        }
        byte[] header = PatchFileFormat.Serialize(format);
        var patch = new MemoryStream();
        var w = new BinaryWriter(patch);
        w.Write(header.Length);
        w.Write(header);
        w.Write(content.ToArray());
        return patch.ToArray();
    }

    /// <summary>The download server of the packs (DownResWindow): a list is the pack's size, then its files, one a line.</summary>
    string Download(string path, ref int status)
    {
        var packs = (JObject)Seed["downloads"];
        string file = Path.GetFileName(path);
        if (path.Contains("/DownList/") && packs[Path.GetFileNameWithoutExtension(file)] is JObject pack)
            return (string)pack["size"] + "\n" + string.Join("\n", pack["files"].Select(f => (string)f));
        if (path.Contains("/Res/") && packs.Properties().Any(p => p.Value["files"].Any(f => (string)f == file))) return "blank";
        status = 404;
        return "no such file";
    }

    static JArray Assets(SortedDictionary<int, int> owned)
    {
        return new JArray(owned.Select(a => new JObject { ["id"] = a.Key, ["num"] = a.Value }));
    }
}
