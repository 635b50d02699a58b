// The server stand-in's rules for the dress-up missions (see GameServer.cs): the score, its power and prizes.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    /// <summary>A mission done: its power is spent, the best score kept, gold by the grade (seed.json "mission") and the mission's materials given.</summary>
    void SCUpdateMissionScoreResult(JObject req, JObject resp, Player p)
    {
        int mission = (int)req["mission"], score = (int)req["score"];
        if (!Pay(p, (int)EGameItemType.EITEM_TYPE_POWER, (int)Seed["mission"]["power"]))
        {
            resp["result"] = (int)Notice.ENotice_NotEnoughPower;
            return;
        }
        p.missions[mission] = System.Math.Max(score, p.missions.TryGetValue(mission, out int old) ? old : 0);
        var gift = new JArray(new JObject { ["type"] = (int)EGameItemType.EITEM_TYPE_MONEY, ["param"] = (int)Seed["mission"]["gold"][(int)Common.MissionEvaLvByScore(score)] << 11 });
        foreach (int m in Drops(mission))
            gift.Add(new JObject { ["type"] = (int)EGameItemType.EITEM_TYPE_MATERIAL, ["param"] = m << 11 | 1 });
        foreach (JToken g in gift) Give(p, (int)g["type"], (int)g["param"]);
        resp["gift"] = gift;
        resp["prize"] = Eggs(p, score);
        Enliven(p, EEnlivenCensusIndx.EENLIVENCENSUS_MAPMISSION_FINISH);
        if (Common.MissionEvaLvByScore(score) >= EMissionEvaLV.EMISSIONEVA_LV_S) Enliven(p, EEnlivenCensusIndx.EENLIVENCENSUS_MAPMISSION_SEVA);
    }

    partial class Player
    {
        public List<int> tipgold = new List<int>(), tipgem = new List<int>();    // the missions whose gold or gem strategy was bought
    }

    /// <summary>The S strategy of a mission bought: mod 1 for gold, 2 for gems (prices: seed.json "tip"); too little is refused.</summary>
    void SCRetMissionBuyTip(JObject req, JObject resp, Player p)
    {
        bool gold = (int)req["mod"] == 1;
        if (!Pay(p, (int)(gold ? EGameItemType.EITEM_TYPE_MONEY : EGameItemType.EITEM_TYPE_GEM), (int)Seed["tip"][gold ? "gold" : "gem"]))
        {
            resp["result"] = (int)(gold ? Notice.ENotice_NotEnoughtGold : Notice.ENotice_NotEnoughGems);
            return;
        }
        (gold ? p.tipgold : p.tipgem).Add((int)req["mission"]);
    }

    /// <summary>The login's mission parts of the stand-in's own: the strategies bought and the materials each mission drops
    /// (the material table's Origins), as "mat": id, "m1,m2", ...</summary>
    void MissionRecord(JObject mission, Player p)
    {
        mission["tgold"] = new JArray(p.tipgold);
        mission["tgem"] = new JArray(p.tipgem);
        var drops = new JArray();
        foreach (JObject m in Rows("SELECT ID FROM mission"))
        {
            string ids = string.Join(",", Drops((int)m["ID"]));
            if (ids.Length > 0) { drops.Add(m["ID"]); drops.Add(ids); }
        }
        mission["mat"] = drops;
    }

    /// <summary>The materials a mission drops: those whose Origins (the material table) name it.</summary>
    IEnumerable<int> Drops(int mission)
    {
        return Rows("SELECT ID FROM material WHERE ',' || Origins || ',' LIKE '%," + mission + ",%'").Select(r => (int)r["ID"]);
    }
}
