// The server stand-in's rules for the activities and sign-ins (issue 9 of jobs.md): daily activeness and its chests,
// the monthly sign-in, the 7-day login prize, the daily free power, the online gift. Days are UTC days (Today); refused: Failed (Notice.ENotice_Failed).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    partial class Player
    {
        public int enlive, enliveprize;             // today's activeness and the chests taken (a bit per chest id)
        public int monthdays; public string monthlast = "";   // the monthly sign-in: days signed this month, the last day signed
        public int weekdays, weekflag; public string weeklast = "";   // the 7-day login: days signed, a bit per day, the last day
        public string powerlast = "";               // the last day the daily free power was taken
        public int giftsession; public long giftsince;   // the online gift waiting and since when (unix seconds)
    }

    /// <summary>Items written as the tables write them: "type,num" for gold, gems, power; "type,id,num" for a material or a garment.</summary>
    static JArray Items(string text)
    {
        int[] v = text.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        var items = new JArray();
        for (int i = 0; i < v.Length;)
        {
            var t = (EGameItemType)v[i];
            bool counted = t == EGameItemType.EITEM_TYPE_MATERIAL || t == EGameItemType.EITEM_TYPE_ATTIRE;
            items.Add(new JObject { ["type"] = v[i], ["param"] = (v[i + 1] << 11) | (counted ? v[i + 2] : 0) });
            i += counted ? 3 : 2;
        }
        return items;
    }

    void GiveAll(Player p, JToken items) { foreach (JToken i in items) Give(p, (int)i["type"], (int)i["param"]); }

    // the activeness chest: reached and not taken yet (enliven_prizes: ID, Point, Prizes)
    void SCRetEnlivenPrize(JObject req, JObject resp, Player p)
    {
        int id = (int)req["prize"];
        JObject row = Rows("SELECT * FROM enliven_prizes WHERE ID = " + id).FirstOrDefault();
        if (row == null || p.enlive < (int)row["Point"] || (p.enliveprize & (1 << id)) != 0) { resp["result"] = Failed; return; }
        p.enliveprize |= 1 << id;
        resp["prize"] = p.enliveprize;
        resp["prizes"] = Items((string)row["Prizes"]);
        GiveAll(p, resp["prizes"]);
    }

    // the monthly sign-in: the month's prizes from the seed, one a day
    void SCRetMonthlyContent(JObject req, JObject resp, Player p)
    {
        if (!p.monthlast.StartsWith(Today.Substring(0, 7))) p.monthdays = 0;     // a new month starts over
        resp["days"] = p.monthdays;
        resp["flag"] = p.monthlast == Today ? 0 : 1;
    }

    void SCRetMontylyAttend(JObject req, JObject resp, Player p)
    {
        var ctx = (JArray)Seed["answers"]["SCRetMonthlyContent"]["ctx"];
        if (p.monthlast == Today || p.monthdays >= ctx.Count) { resp["result"] = Failed; return; }
        JToken c = ctx[p.monthdays];
        var t = (EGameItemType)(int)c["ptype"];
        bool counted = t == EGameItemType.EITEM_TYPE_MATERIAL || t == EGameItemType.EITEM_TYPE_ATTIRE;
        resp["item"] = new JObject { ["type"] = c["ptype"], ["param"] = ((int)c["param"] << 11) | (counted ? (int)c["param1"] : 0) };
        GiveAll(p, new JArray(resp["item"]));
        p.monthdays++;
        p.monthlast = Today;
        resp["day"] = p.monthdays;
        resp["vipgem"] = 0;
    }

    // the 7-day login prize: one day signed a day
    void SCRetDailyAttendInfo(JObject req, JObject resp, Player p)
    {
        resp["sign"] = p.weeklast == Today ? -1 : p.weekdays % 7;
        resp["flag"] = p.weekflag;
    }

    void SCRetSignDailyAttend(JObject req, JObject resp, Player p)
    {
        if (p.weeklast == Today) { resp["result"] = Failed; return; }
        JToken prize = Seed["answers"]["SCRetDailyAttendInfo"]["prizes"][p.weekdays % 7];
        resp["type"] = prize["type"];
        resp["num"] = prize["num"];
        var t = (EGameItemType)(int)prize["type"];
        Give(p, (int)prize["type"], t == EGameItemType.EITEM_TYPE_ATTIRE ? ((int)prize["num"] << 11) | 1 : (int)prize["num"] << 11);
        p.weekflag |= 1 << (p.weekdays % 7);
        p.weekdays++;
        p.weeklast = Today;
    }

    // the daily free power: while the seed says it is on, once a day
    void SCRetDailyPowerInfo(JObject req, JObject resp, Player p) { resp["prize"] = p.powerlast == Today ? 0 : 1; }

    void SCRetDailyPower(JObject req, JObject resp, Player p)
    {
        if ((int)Seed["answers"]["SCRetDailyPowerInfo"]["active"] == 0 || p.powerlast == Today) { resp["result"] = Failed; return; }
        p.power += (int)Seed["dailypower"];
        p.powerlast = Today;
    }
}
