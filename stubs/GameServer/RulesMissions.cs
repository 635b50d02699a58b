// The server stand-in's rules for the dress-up missions (see GameServer.cs): the score, its power and prizes.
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
        foreach (JObject m in Rows("SELECT ID FROM material WHERE ',' || Origins || ',' LIKE '%," + mission + ",%'"))
            gift.Add(new JObject { ["type"] = (int)EGameItemType.EITEM_TYPE_MATERIAL, ["param"] = (int)m["ID"] << 11 | 1 });
        foreach (JToken g in gift) Give(p, (int)g["type"], (int)g["param"]);
        resp["gift"] = gift;
    }

    /// <summary>The materials each mission drops (the material table's Origins), as LadiesInfo's mission "mat": id, "m1,m2", ...</summary>
    JArray MissionDrops()
    {
        var drops = new JArray();
        foreach (JObject m in Rows("SELECT ID FROM mission"))
        {
            string ids = string.Join(",", Rows("SELECT ID FROM material WHERE ',' || Origins || ',' LIKE '%," + m["ID"] + ",%'").Select(r => (int)r["ID"]));
            if (ids.Length > 0) { drops.Add(m["ID"]); drops.Add(ids); }
        }
        return drops;
    }
}
