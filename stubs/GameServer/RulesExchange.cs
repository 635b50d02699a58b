// The server stand-in's rules for the daily suit exchange, the codes, the prize centre and the achievements.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    const int NoPrize = 20, CodeInvalid = 21, CodeUsed = 22, PrizeTaken = 24, InviteInvalid = 28, InviteOwn = 29, InviteUsed = 32, ThemeInvalid = 0x21, ExchangedToday = 0x22;     // and Failed (RulesShop.cs)

    partial class Player
    {
        public string exchanged = string.Empty;     // the day of the last daily exchange (yyyy-MM-dd)
        public List<int> prizes = new List<int>();  // the flags of the prize centre's prizes taken
        public List<string> dcodes = new List<string>();    // the exchange codes used
        public string invite = string.Empty, invited = string.Empty;     // her own invite code, the one she used
        public List<int> achieves = new List<int>(), suits = new List<int>();  // the achievements and suit honours whose prize was taken
        public int[] cens = new int[44];            // the achievements' counts that the rules raise (ELadiesCensusIndx)
    }

    static string Today { get { return DateTime.UtcNow.ToString("yyyy-MM-dd"); } }

    // the day's theme (seed.json): the suit to be had and the six garments it takes; flag: not yet exchanged today
    void SCRetDailyExchangeTheme(JObject req, JObject resp, Player p) { resp["flag"] = p.exchanged != Today; }

    void SCRetDailyExchange(JObject req, JObject resp, Player p)
    {
        var theme = (JObject)Seed["answers"]["SCRetDailyExchangeTheme"];
        int[] need = theme["param"].Select(c => (int)c).ToArray();
        if ((int)req["theme"] != (int)theme["id"]) resp["result"] = ThemeInvalid;
        else if (p.exchanged == Today) resp["result"] = ExchangedToday;
        else if (need.Any(c => !p.clothes.ContainsKey(c))) resp["result"] = Failed;
        else
        {
            foreach (int c in need) Add(p.clothes, c, -1);
            foreach (JToken c in theme["theme"]) Add(p.clothes, (int)c, 1);
            Add(p.materials, Common.nMaterialStarID, (int)resp["stars"]);
            p.exchanged = Today;
            Enliven(p, EEnlivenCensusIndx.EENLIVENCENSUS_DAILYEXCHANGE_FINISH);
            p.cens[(int)ELadiesCensusIndx.ECENSUSINDX_DAILYEXCHANGE_TIMES]++;
        }
    }

    // the prize centre (seed.json "prizecenter"): the prizes the player has not taken; taking one gives its items once
    void SCRetPrize(JObject req, JObject resp, Player p)
    {
        resp["prizes"] = new JArray(Seed["prizecenter"].Where(z => !p.prizes.Contains((int)z["flag"])));
    }

    void SCRetGetPrize(JObject req, JObject resp, Player p)
    {
        JToken prize = Seed["prizecenter"].FirstOrDefault(z => (int)z["flag"] == (int)req["flag"]);
        if (prize == null) resp["result"] = NoPrize;
        else if (p.prizes.Contains((int)req["flag"])) resp["result"] = PrizeTaken;
        else
        {
            p.prizes.Add((int)req["flag"]);
            foreach (JToken item in prize["item"]) Give(p, (int)item["type"], (int)item["param"]);
            resp["items"] = prize["item"].DeepClone();
        }
    }

    // the achievements' census (ELadiesCensusIndx) that the record keeps: missions finished, the magic room's draws, garments owned
    // by part (OWNHAIR to OWNSHOOES), and the counts the rules raise (cens: garments made, exchanges, orders, challenges, shares)
    static readonly AttireTle.EAvtPart[] Parts = { AttireTle.EAvtPart.HAIRFRONT, AttireTle.EAvtPart.DRESS, AttireTle.EAvtPart.OVERCOAT,
        AttireTle.EAvtPart.CLOTH, AttireTle.EAvtPart.PANTS, AttireTle.EAvtPart.SOCKS, AttireTle.EAvtPart.SHOOES };
    static readonly int[] Counted = new[] { ELadiesCensusIndx.ECENSUSINDX_MAPMISSION_FINISHNUM, ELadiesCensusIndx.ECENSUSINDX_CLOTHMAKE_MAKETIMES,
        ELadiesCensusIndx.ECENSUSINDX_DAILYEXCHANGE_TIMES, ELadiesCensusIndx.ECENSUSINDX_MISSIONDAILYSALE_FINISHNUM, ELadiesCensusIndx.ECENSUSINDX_CHALLEAGE_WIN,
        ELadiesCensusIndx.ECENSUSINDX_CHALLEAGE_LOSE, ELadiesCensusIndx.ECENSUSINDX_MISSIONORDER_FINISHNUM, ELadiesCensusIndx.ECENSUSINDX_SHARE_TIMES,
        ELadiesCensusIndx.ECENSUSINDX_MAGICROOM_MIHITS, ELadiesCensusIndx.ECENSUSINDX_MAGICROOM_MEHITS, ELadiesCensusIndx.ECENSUSINDX_MAGICROOM_HAHITS }
        .Select(c => (int)c).Concat(Enumerable.Range((int)ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNHAIR, Parts.Length)).ToArray();

    static int[] Census(Player p)
    {
        var cens = (int[])p.cens.Clone();
        cens[(int)ELadiesCensusIndx.ECENSUSINDX_MAPMISSION_FINISHNUM] = p.missions.Count;
        cens[(int)ELadiesCensusIndx.ECENSUSINDX_MAGICROOM_MIHITS] = p.mi;
        cens[(int)ELadiesCensusIndx.ECENSUSINDX_MAGICROOM_MEHITS] = p.me;
        cens[(int)ELadiesCensusIndx.ECENSUSINDX_MAGICROOM_HAHITS] = p.ha;
        for (int i = 0; i < Parts.Length; i++) cens[(int)ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNHAIR + i] = p.clothes.Keys.Count(c => c / 1000 == (int)Parts[i]);
        return cens;
    }

    static JArray Taken(List<int> ids) { return new JArray(ids.Select(id => new JObject { ["id"] = id, ["prize"] = 1 })); }

    /// <summary>A table prize (EGameItemType, count or id, count) as the ItemDesc the player gets.</summary>
    JObject Prize(int type, int p1, int p2)
    {
        int param = (EGameItemType)type == EGameItemType.EITEM_TYPE_MATERIAL || (EGameItemType)type == EGameItemType.EITEM_TYPE_ATTIRE ? p1 << 11 | p2 : p1 << 11;
        return new JObject { ["type"] = type, ["param"] = param };
    }

    // an achievement's prize (table achieve): once, when the record's census reaches it
    void SCRetGetAchievePrize(JObject req, JObject resp, Player p)
    {
        JObject a = Rows("SELECT * FROM achieve WHERE ID = " + (int)req["aid"]).FirstOrDefault();
        // a census the record doesn't keep (Counted) can't be reached
        if (a == null || p.achieves.Contains((int)a["ID"]) || !Counted.Contains((int)a["ExpType"]) || Census(p)[(int)a["ExpType"]] < (int)a["ExpParam"])
            resp["result"] = Failed;
        else
        {
            p.achieves.Add((int)a["ID"]);
            resp["item"] = Prize((int)a["PrizeType"], (int)a["PrizeParam1"], (int)a["PrizeParam2"]);
            Give(p, (int)resp["item"]["type"], (int)resp["item"]["param"]);
        }
    }

    // a suit honour's prize (table suit): once, when the player owns every garment of the suit
    void SCRetGetSuitPrize(JObject req, JObject resp, Player p)
    {
        JObject s = Rows("SELECT * FROM suit WHERE ID = " + (int)req["sid"]).FirstOrDefault();
        if (s == null || p.suits.Contains((int)s["ID"]) || ((string)s["Cloths"]).Split(',').Any(c => !p.clothes.ContainsKey(int.Parse(c))))
            resp["result"] = Failed;
        else
        {
            p.suits.Add((int)s["ID"]);
            resp["item"] = Prize((int)s["Type"], (int)s["P1"], (int)s["P2"]);
            Give(p, (int)resp["item"]["type"], (int)resp["item"]["param"]);
        }
    }

    // an exchange code (seed.json "dcodes": its prizes): once per player
    void SCRetUseDCode(JObject req, JObject resp, Player p)
    {
        string code = (string)req["code"];
        if (!(Seed["dcodes"][code] is JArray prizes)) resp["result"] = CodeInvalid;
        else if (p.dcodes.Contains(code)) resp["result"] = CodeUsed;
        else
        {
            p.dcodes.Add(code);
            foreach (JToken item in prizes) Give(p, (int)item["type"], (int)item["param"]);
            resp["prizes"] = prizes.DeepClone();
        }
    }

    // the invite codes: each player's own, made when first asked; another's (a player's or the seed's) gives seed.json "invitegems" once
    void SCRetInviteCode(JObject req, JObject resp, Player p)
    {
        if (p.invite == string.Empty) p.invite = "YQ" + (1000 + players.Count(o => o.Value.invite != string.Empty));
        resp["code"] = p.invite;
    }

    void SCRetUseInviteCode(JObject req, JObject resp, Player p)
    {
        string code = (string)req["code"];
        if (code == p.invite) resp["result"] = InviteOwn;
        else if (Seed["invitecodes"][code] == null && !players.Values.Any(o => o.invite == code)) resp["result"] = InviteInvalid;
        else if (p.invited != string.Empty) resp["result"] = InviteUsed;
        else
        {
            p.invited = code;
            p.gem += (int)Seed["invitegems"];
            resp["gems"] = Seed["invitegems"];
        }
    }
}
