// The server stand-in's rules for the activities and sign-ins: daily activeness and its chests,
// the monthly sign-in, the 7-day login prize, the daily free power, the online gift, New Year, the constellation
// exchange, Valentine's pay gifts, the coin bank, the mission gift, the first-charge gifts and the month cards;
// prizes and prices from the seed (section 9) where no table holds them; paid gifts need the record's rmb (RulesPay.cs). Days are UTC days (Today); refused: Failed (Notice.ENotice_Failed).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    partial class Player
    {
        public int enlive, enliveprize;             // today's activeness and the chests taken (a bit per chest id)
        public int[] enlivestatus = new int[12]; public string enlivelast = "";   // today's count of each task (EEnlivenCensusIndx), the day they count
        public int monthdays; public string monthlast = "";   // the monthly sign-in: days signed this month, the last day signed
        public int weekdays, weekflag; public string weeklast = "";   // the 7-day login: days signed, a bit per day, the last day
        public string powerlast = "";               // the last day the daily free power was taken
        public int giftsession = -1; public long giftsince;   // the online gift waiting (0: none left) and since when (unix seconds)
        public List<int> spring = new List<int>(), aires = new List<int>(), valentine = new List<int>();   // exchanged / gifts taken
        public int giftmask;                        // the mission gifts taken (a bit per part)
        public int[] coinlv = new int[4]; public string[] coinday = { "", "", "", "" };   // the coin bank's levels, the day each paid
        public List<int> weal = new List<int>();    // the first-charge gifts taken (5000, 5001)
        public int cardday, card50day; public string cardlast = "", card50last = "";   // the month cards: days left, the day taken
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

    /// <summary>Today's activeness: a new day starts its tasks and chests over.</summary>
    static void EnlivenToday(Player p)
    {
        if (p.enlivelast == Today) return;
        p.enlive = p.enliveprize = 0;
        p.enlivestatus = new int[12];
        p.enlivelast = Today;
    }

    /// <summary>A task of the activeness table done (enliven_options: Indx, Num, Enli): its Num times give its Enli points, once a day.</summary>
    void Enliven(Player p, EEnlivenCensusIndx task)
    {
        EnlivenToday(p);
        JObject row = Rows("SELECT * FROM enliven_options WHERE Indx = " + (int)task).FirstOrDefault();
        if (row == null || p.enlivestatus[(int)task] >= (int)row["Num"]) return;
        if (++p.enlivestatus[(int)task] == (int)row["Num"]) p.enlive += (int)row["Enli"];
    }

    // the activeness chest: reached and not taken yet (enliven_prizes: ID, Point, Prizes)
    void SCRetEnlivenPrize(JObject req, JObject resp, Player p)
    {
        EnlivenToday(p);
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

    // the online gift (ops 5252/5254 have no SC class): gifts one after another, each after its time online
    void SC5253(JObject req, JObject resp, Player p)
    {
        var gifts = (JArray)Seed["onlinegift"];
        if (p.giftsession < 0) { p.giftsession = (int)gifts[0]["id"]; p.giftsince = Now; }
        JToken gift = gifts.FirstOrDefault(g => (int)g["id"] == p.giftsession);
        resp["id"] = p.giftsession;
        resp["time"] = gift == null ? 0 : Math.Max(0, (int)gift["time"] - (Now - p.giftsince));
        resp["gift"] = gifts.DeepClone();
    }

    void SC5255(JObject req, JObject resp, Player p)
    {
        var gifts = (JArray)Seed["onlinegift"];
        int at = gifts.ToList().FindIndex(g => (int)g["id"] == p.giftsession);
        if (at < 0 || (int)req["id"] != p.giftsession || Now - p.giftsince < (int)gifts[at]["time"]) { resp["result"] = Failed; return; }
        resp["prize"] = gifts[at]["prize"].DeepClone();
        GiveAll(p, resp["prize"]);
        p.giftsession = at + 1 < gifts.Count ? (int)gifts[at + 1]["id"] : 0;
        p.giftsince = Now;
        resp["next"] = p.giftsession;
    }

    // New Year: firecrackers for gems give red paper (material 84), red paper buys the suit's garments
    const int RedPaper = 84;

    void SCRetSpringInitialize(JObject req, JObject resp, Player p) { resp["rec"] = new JArray(p.spring); }

    void Squib(JObject resp, Player p, string cost, int num)
    {
        if (!Pay(p, (int)EGameItemType.EITEM_TYPE_GEM, (int)Seed["answers"]["SCRetSpringInitialize"][cost])) { resp["result"] = (int)Notice.ENotice_NotEnoughGems; return; }
        Add(p.materials, RedPaper, num);
        resp["item"] = RedPaper;
        resp["num"] = num;
        resp["total"] = p.materials.TryGetValue(RedPaper, out int n) ? n : 0;
    }

    void SCRetSpringFireOneSquib(JObject req, JObject resp, Player p) { Squib(resp, p, "ocost", (int)Seed["squibs"][0]); }

    void SCRetSpringFireAllSquib(JObject req, JObject resp, Player p) { Squib(resp, p, "acost", (int)Seed["squibs"][1]); }

    void SCRetSpringExchangePrize(JObject req, JObject resp, Player p)
    {
        JToken suit = Seed["answers"]["SCRetSpringInitialize"]["prize"].FirstOrDefault(s => (int)s["id"] == (int)req["suit"]);
        int at = suit == null ? -1 : suit["cloth"].Select(c => (int)c).ToList().IndexOf((int)req["cloth"]);
        if (at < 0 || p.spring.Contains((int)req["cloth"])) { resp["result"] = Failed; return; }
        int cost = (int)suit["cost"][at];
        if (!p.materials.TryGetValue(RedPaper, out int has) || has < cost) { resp["result"] = (int)Notice.ENotice_Spring_NotEnoughRedPaper; return; }
        Add(p.materials, RedPaper, -cost);
        Add(p.clothes, (int)req["cloth"], 1);
        p.spring.Add((int)req["cloth"]);
        resp["costid"] = RedPaper;
        resp["costhas"] = has - cost;
        resp["prizeid"] = req["cloth"];
        resp["prizeHas"] = p.clothes[(int)req["cloth"]];
    }

    // the constellation exchange (ops 5248/5250 have no SC class): starlight (material 87) for a garment, each once
    const int Starlight = 87;

    void SC5249(JObject req, JObject resp, Player p)
    {
        resp["info"] = Seed["aires"].DeepClone();
        resp["rec"] = new JArray(p.aires);
        resp["td"] = 0;
    }

    void SC5251(JObject req, JObject resp, Player p)
    {
        JToken prize = Seed["aires"].FirstOrDefault(a => (int)a["id"] == (int)req["id"]);
        if (prize == null || p.aires.Contains((int)req["id"])) { resp["result"] = Failed; return; }
        int cost = (int)prize["cost"], cloth = (int)prize["cloth"];
        if (!p.materials.TryGetValue(Starlight, out int has) || has < cost) { resp["result"] = (int)Notice.ENotice_NotEnough_Material; return; }
        Add(p.materials, Starlight, -cost);
        Add(p.clothes, cloth, 1);
        p.aires.Add((int)req["id"]);
        resp["mate"] = Starlight;
        resp["mateHas"] = has - cost;
        resp["cloth"] = cloth;
        resp["clotHas"] = p.clothes[cloth];
    }

    // Valentine: gifts for what was paid during the activity (the record's rmb)
    void SCRetValentineInit(JObject req, JObject resp, Player p)
    {
        resp["pay"] = p.rmb;
        resp["his"] = new JArray(p.valentine);
    }

    void SCRetValentinePayGift(JObject req, JObject resp, Player p)
    {
        JToken gift = Seed["answers"]["SCRetValentineInit"]["gifts"].FirstOrDefault(g => (int)g["id"] == (int)req["id"]);
        if (gift == null) { resp["result"] = Failed; return; }
        if (p.valentine.Contains((int)req["id"])) { resp["result"] = (int)Notice.ENotice_Valentine_PayGiftHasGet; return; }
        if (p.rmb < (int)gift["pay"]) { resp["result"] = (int)Notice.ENotice_Valentine_GetPayGiftMoreMoney; return; }
        p.valentine.Add((int)req["id"]);
        resp["prize"] = gift["gift"].DeepClone();
        GiveAll(p, resp["prize"]);
    }

    // the coin bank (ops 5208/5210 have no SC class): for each grade (S, SS, SSS) a level whose gold is paid once a day;
    // a level up needs more missions of that grade and costs gold (lvtp 1) or gems (lvtp 2)
    JToken Bank(int lv, int plev) { return Seed["coinbank"][lv.ToString()]?.FirstOrDefault(c => (int)c["plev"] == plev); }

    void SC5209(JObject req, JObject resp, Player p)
    {
        resp["infos"] = Seed["coinbank"].DeepClone();
        resp["lv"] = new JArray(p.coinlv);
        resp["flag"] = new JArray(p.coinday.Select(d => d == Today ? 1 : 0));
    }

    void SC5211(JObject req, JObject resp, Player p)
    {
        int lv = (int)req["lv"];
        JToken now = Bank(lv, p.coinlv[lv]);
        int grade = p.missions.Values.Count(score => (int)Common.MissionEvaLvByScore(score) >= (int)EMissionEvaLV.EMISSIONEVA_LV_S + lv - 1);
        if (now == null || Bank(lv, p.coinlv[lv] + 1) == null || grade < (int)now["maxv"] + 1) { resp["result"] = Failed; return; }
        bool gold = (int)now["lvtp"] == 1;
        if (!Pay(p, (int)(gold ? EGameItemType.EITEM_TYPE_MONEY : EGameItemType.EITEM_TYPE_GEM), (int)now["lvnum"]))
        {
            resp["result"] = (int)(gold ? Notice.ENotice_NotEnoughtGold : Notice.ENotice_NotEnoughGems);
            return;
        }
        p.coinlv[lv]++;
        resp["type"] = lv;
        resp["lv"] = p.coinlv[lv];
        resp["gold"] = p.gold;
        resp["gem"] = p.gem;
    }

    void SCRetCoilBankPrize(JObject req, JObject resp, Player p)
    {
        int lv = (int)req["lv"];
        JToken now = Bank(lv, p.coinlv[lv]);
        if (now == null || p.coinday[lv] == Today) { resp["result"] = Failed; return; }
        p.coinday[lv] = Today;
        p.gold += (int)now["prize"];
        resp["pmoney"] = now["prize"];
        resp["pgems"] = 0;
        resp["money"] = p.gold;
        resp["gems"] = p.gem;
    }

    // the mission gift: a garment a day of the activity, for a player who has done that day's mission
    void SCRetMissionGift(JObject req, JObject resp, Player p) { resp["mask"] = p.giftmask; }

    void SCRetGetMissionGift(JObject req, JObject resp, Player p)
    {
        int part = (int)req["part"];
        var prizes = (JArray)Seed["answers"]["SCRetMissionGift"]["prize"];
        JToken day = Seed["answers"]["SCRetTidings"]["activities"].FirstOrDefault(a => (int)a["id"] == (int)EAcitivityType.EActivity_MissionGift);
        JToken prize = part >= 1 && part <= prizes.Count ? prizes[part - 1] : null;
        if (prize == null || day == null || (int)prize["time"] != int.Parse((string)day["flag"]) || !p.missions.ContainsKey((int)prize["lv"])
            || (p.giftmask & (1 << part)) != 0) { resp["result"] = Failed; return; }
        p.giftmask |= 1 << part;
        Add(p.clothes, (int)prize["cloth"], 1);
        resp["mask"] = p.giftmask;
        resp["cloth"] = prize["cloth"];
    }

    // the first-charge gifts: 5000 after 1 yuan paid in all, 5001 after 6 yuan, each once (the record's rmb, in fen)
    void SCRetWealGiftPrize(JObject req, JObject resp, Player p)
    {
        JToken weal = Seed["weal"][(string)req["wealid"]];
        if (weal == null || p.weal.Contains((int)req["wealid"]) || p.rmb < (int)weal["pay"]) { resp["result"] = Failed; return; }
        p.weal.Add((int)req["wealid"]);
        resp["prizes"] = weal["prizes"].DeepClone();
        GiveAll(p, resp["prizes"]);
    }

    // the month cards: a card bought (days left on the record) gives its gems once a day
    void Card(JObject resp, Player p, int days, ref string last, int gem)
    {
        if (days <= 0 || last == Today) { resp["result"] = Failed; return; }
        last = Today;
        p.gem += gem;
        resp["gem"] = gem;
        resp["sum"] = p.gem;
    }

    void SCRetVipCardPrize(JObject req, JObject resp, Player p) { Card(resp, p, p.cardday, ref p.cardlast, (int)Seed["monthcard"][0]); }

    void SCRetMonthCardPrize(JObject req, JObject resp, Player p) { Card(resp, p, p.card50day, ref p.card50last, (int)Seed["monthcard"][1]); }
}
