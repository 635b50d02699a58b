// The server stand-in's rules for the draws: the lucky roll, the egg, the street dial, the magic room (see GameServer.cs).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    partial class Player
    {
        public int luckyfree;   // free lucky rolls used
        public int mi, me, ha;  // the magic room's gold, crazy gold and gem draws made
        public JArray eggs = new JArray();      // the egg prizes of the last SSS mission not yet drawn
        public int eggdraws;    // eggs opened since
    }

    readonly Random chance = new Random();

    /// <summary>One of a prize list, by chance.</summary>
    JObject Draw(JToken prizes)
    {
        return (JObject)prizes[chance.Next(prizes.Count())].DeepClone();
    }

    // the lucky roll: its prices, free rolls and prize list are the seed's (SCRetLuckyRoulInit)
    JObject Lucky { get { return (JObject)Seed["answers"]["SCRetLuckyRoulInit"]; } }

    void SCRetLuckyRoulInit(JObject req, JObject resp, Player p)
    {
        resp["free"] = Math.Max(0, (int)resp["free"] - p.luckyfree);
        resp["detail"] = new JArray(resp["prize"].Where(i => (int)i["type"] == (int)EGameItemType.EITEM_TYPE_ATTIRE).Select(i => (int)i["param"] >> 11));
    }

    void SCRetLuckyDraw(JObject req, JObject resp, Player p)
    {
        bool free = p.luckyfree < (int)Lucky["free"];
        if (!free && !Pay(p, (int)EGameItemType.EITEM_TYPE_GEM, (int)Lucky["priceone"] * (int)Lucky["onesale"] / 100)) { resp["result"] = NotEnoughGems; return; }
        if (free) p.luckyfree++;
        resp["flag"] = free ? 1 : 0;
        resp["item"] = Draw(Lucky["prize"]);
        Give(p, (int)resp["item"]["type"], (int)resp["item"]["param"]);
        resp["gems"] = p.gem;
    }

    void SCRetLuckyDrawTen(JObject req, JObject resp, Player p)
    {
        if (!Pay(p, (int)EGameItemType.EITEM_TYPE_GEM, (int)Lucky["priceten"] * (int)Lucky["tensale"] / 100)) { resp["result"] = NotEnoughGems; return; }
        resp["items"] = new JArray(Enumerable.Range(0, 10).Select(i => Draw(Lucky["prize"])));
        foreach (JToken item in resp["items"]) Give(p, (int)item["type"], (int)item["param"]);
        resp["gems"] = p.gem;
    }

    // the magic room: free draws, most draws and the cost of each paid one are the seed's (SCRetMagicRoomInitialize)
    JObject Magic { get { return (JObject)Seed["answers"]["SCRetMagicRoomInitialize"]; } }

    void SCRetMagicRoomInitialize(JObject req, JObject resp, Player p)
    {
        resp["mi"] = p.mi;
        resp["me"] = p.me;
        resp["ha"] = p.ha;
    }

    /// <summary>A draw of the magic room: made is the draws made before; false (and the failure code) when past the most or too little to pay.</summary>
    bool MagicDraw(JObject resp, Player p, string room, int made, int type, string cost)
    {
        int paid = made - (int)Magic["free" + room];
        if (paid >= (int)Magic[room + "max"]) { resp["result"] = Failed; return false; }
        int price = paid < 0 ? 0 : (int)Magic["costinfo"][(paid + 1).ToString()][cost];
        if (!Pay(p, type, price)) { resp["result"] = type == (int)EGameItemType.EITEM_TYPE_GEM ? NotEnoughGems : NotEnoughGold; return false; }
        resp["time"] = made + 1;
        resp[type == (int)EGameItemType.EITEM_TYPE_GEM ? "gen" : "cost"] = price;
        return true;
    }

    void SCRetMagicRoomExeMI(JObject req, JObject resp, Player p)
    {
        if (!MagicDraw(resp, p, "mi", p.mi, (int)EGameItemType.EITEM_TYPE_MONEY, "micost")) return;
        p.mi++;
        resp["item"] = Draw(Seed["magicroom"]["mi"]);
        Give(p, (int)resp["item"]["type"], (int)resp["item"]["param"]);
    }

    void SCRetMagicRoomExeHuan(JObject req, JObject resp, Player p)
    {
        if (!MagicDraw(resp, p, "ha", p.ha, (int)EGameItemType.EITEM_TYPE_GEM, "huancost")) return;
        p.ha++;
        Enliven(p, EEnlivenCensusIndx.EENLIVENCENSUS_MAGICROOM_HAEXE);
        resp["prize"] = Draw(Seed["magicroom"]["ha"]);
        Give(p, (int)resp["prize"]["type"], (int)resp["prize"]["param"]);
    }

    void SCRetMagicRoomExeMeng(JObject req, JObject resp, Player p)
    {
        if (!MagicDraw(resp, p, "me", p.me, (int)EGameItemType.EITEM_TYPE_MONEY, "mengcost")) return;
        p.me++;
        // crazy gold: the gold of a tap for each tap
        int gold = (int)req["hits"] * (int)Seed["magicroom"]["me"];
        resp["prizes"] = new JArray(new JObject { ["type"] = (int)EGameItemType.EITEM_TYPE_MONEY, ["param"] = gold << 11 });
        Give(p, (int)EGameItemType.EITEM_TYPE_MONEY, gold << 11);
    }

    // the street dial: a street's power cost and its goods (materials) are its row in the table "street"
    const int NotEnoughPower = 14;

    /// <summary>Pays for that many dial turns on the street; each gives one of its goods, its slot on the dial as lucky (refused when short of power).</summary>
    void Shopping(JObject req, JObject resp, Player p, int turns)
    {
        JObject street = Rows("SELECT * FROM street WHERE ID = " + (int)req["street"]).Single();
        if (!Pay(p, (int)EGameItemType.EITEM_TYPE_POWER, (int)street["Power"] * turns)) { resp["result"] = NotEnoughPower; return; }
        var slots = Enumerable.Range(0, 9).Where(i => (int)street["Goods" + (i + 1)] != 0).ToList();
        var prize = new JArray();
        for (int i = 0; i < turns; i++)
        {
            int slot = slots[chance.Next(slots.Count)];
            int one = (int)street["Goods" + (slot + 1)] << 11 | 1;
            resp["lucky"] = slot;
            prize.Add(new JObject { ["type"] = (int)EGameItemType.EITEM_TYPE_MATERIAL, ["param"] = one });
            Give(p, (int)EGameItemType.EITEM_TYPE_MATERIAL, one);
        }
        resp["prize"] = prize;
    }

    void SCRetBStreetShopping(JObject req, JObject resp, Player p) { Shopping(req, resp, p, 1); }

    void SCRetBStreetTenShopping(JObject req, JObject resp, Player p) { Shopping(req, resp, p, 10); }

    // the egg after an SSS mission: its prizes, the gems each draw costs and the price of opening all are the seed's ("egg")

    /// <summary>The eggs' prizes that a mission's score brings: the seed's, for an SSS score; none else.</summary>
    JArray Eggs(Player p, int score)
    {
        p.eggs = Common.MissionEvaLvByScore(score) >= EMissionEvaLV.EMISSIONEVA_LV_SSS ? (JArray)Seed["egg"]["prizes"].DeepClone() : new JArray();
        p.eggdraws = 0;
        return (JArray)p.eggs.DeepClone();
    }

    void SCRetMissionSEvaLotto(JObject req, JObject resp, Player p)
    {
        JToken egg = p.eggs.FirstOrDefault(e => JToken.DeepEquals(e, req["prize"]));
        JArray costs = (JArray)Seed["egg"]["cost"];
        if (egg == null || p.eggdraws >= costs.Count) { resp["result"] = Failed; return; }
        if (!Pay(p, (int)EGameItemType.EITEM_TYPE_GEM, (int)costs[p.eggdraws])) { resp["result"] = NotEnoughGems; return; }
        resp["gems"] = p.gem;       // the gems after the price: MissionLottoHelper adds the prize itself
        p.eggs.Remove(egg);
        p.eggdraws++;
        Give(p, (int)egg["type"], (int)egg["param"]);
    }

    void SCRetMissionSEvaLottoBatch(JObject req, JObject resp, Player p)
    {
        if (p.eggs.Count == 0) { resp["result"] = Failed; return; }
        if (!Pay(p, (int)EGameItemType.EITEM_TYPE_GEM, (int)Seed["egg"]["all"])) { resp["result"] = NotEnoughGems; return; }
        resp["gold"] = p.gem;       // the gems after the price, as MissionLottoHelper reads them (it adds the prizes itself)
        foreach (JToken egg in p.eggs) Give(p, (int)egg["type"], (int)egg["param"]);
        resp["prizes"] = p.eggs;
        p.eggs = new JArray();
    }
}
