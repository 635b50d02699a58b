// The server stand-in's rules for the world map and the mission map: the S chest and the clear-present box.
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    partial class Player
    {
        public System.Collections.Generic.List<int> chests = new System.Collections.Generic.List<int>();    // the S chests claimed
        public System.Collections.Generic.List<int> outposts = new System.Collections.Generic.List<int>();  // the clear-present boxes claimed
    }

    /// <summary>The missions of a chapter (table point) that the player finished with an S or better.</summary>
    int SCount(Player p, int map)
    {
        return Rows("SELECT Mission FROM point WHERE Map = " + map + " AND Mission > 0")
            .Count(r => p.missions.TryGetValue((int)r["Mission"], out int score) && Common.MissionEvaLvByScore(score) >= EMissionEvaLV.EMISSIONEVA_LV_S);
    }

    /// <summary>Claims a box once when the condition holds: its prizes reach the record and the answer; else refused.</summary>
    void Claim(JObject resp, Player p, System.Collections.Generic.List<int> claimed, int id, JToken prizes, bool reached)
    {
        if (prizes == null || claimed.Contains(id) || !reached) { resp["result"] = Failed; return; }
        claimed.Add(id);
        foreach (JToken prize in prizes) Give(p, (int)prize["type"], (int)prize["param"]);
        resp["prizes"] = prizes.DeepClone();
    }

    // the S chest: as many S grades in its chapter as its val
    void SCRetChestPrize(JObject req, JObject resp, Player p)
    {
        JToken chest = Seed["chests"][(string)req["id"]];
        Claim(resp, p, p.chests, (int)req["id"], chest?["prize"], chest != null && SCount(p, (int)chest["map"]) >= (int)chest["val"]);
    }

    // the clear-present box: its mission's chapter passed (as many S grades as the map table's PassVal)
    void SCRetOutpostPrize(JObject req, JObject resp, Player p)
    {
        JToken box = Seed["outposts"][(string)req["outpostid"]];
        JObject map = box == null ? null : Rows("SELECT map.ID, PassVal FROM map JOIN point ON point.Map = map.ID WHERE point.Mission = " + (int)box["mission"]).FirstOrDefault();
        Claim(resp, p, p.outposts, (int)req["outpostid"], box?["ctx"], map != null && SCount(p, (int)map["ID"]) >= (int)map["PassVal"]);
    }
}
