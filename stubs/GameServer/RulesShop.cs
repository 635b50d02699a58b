// The server stand-in's rules for the player's shop: the daily orders, the advance (senior) order, the mission orders,
// the floor and carpet, the NPC counter, consigned garments, other players' shops, the street, quick buy.
// The order templates are the login's shopOrderCtx (seed.json); prices of floors, carpets and garments from the tables.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    const int NotEnoughGold = 12, NotEnoughGems = 13, Failed = 1, BadParas = 10;

    partial class Player
    {
        public List<int[]> shoporders;     // the daily order board: { template id, unix time its cooldown ends }
        public int superorder, ordercount = -1, ordersdone;
        public List<int> missionorders;     // the mission orders not yet done
        public int shopsvisited, challtimes = -1;     // her challenge attire and its score: RulesContests.cs
        public int[] sold = new int[3];     // the day's sale target: how many of each garment the counter sold
        public int targetprize;     // its prize claimed today
        public int floor, carpet;     // refit: 0 is the seed's
        public int[] online = new int[6], onlineprice = new int[6];     // the garments she consigns to other players, and their prices
    }

    JToken ShopOrders => Seed["answers"]["SCRetLadiesInfo"]["shopOrderCtx"];

    static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    /// <summary>The next order template for a slot of the board (in turn).</summary>
    int NextOrder(Player p)
    {
        var orders = (JArray)ShopOrders["order"];
        return (int)orders[p.ordersdone++ % orders.Count]["id"];
    }

    /// <summary>The board as the answers carry it: each order's template id and seconds of cooldown left.</summary>
    JArray Board(Player p)
    {
        if (p.shoporders == null)
        {
            p.shoporders = new List<int[]>();
            for (int i = 0; i < 3; i++) p.shoporders.Add(new[] { NextOrder(p), 0 });
        }
        return new JArray(p.shoporders.Select(o => new JObject { ["id"] = o[0], ["cd"] = Math.Max(0, o[1] - Now) }));
    }

    void SCRetShopDailyMission(JObject req, JObject resp, Player p)
    {
        if (p.ordercount < 0) p.ordercount = (int)Seed["shop"]["orderCount"];
        resp["orders"] = Board(p);
        resp["superOrder"] = p.superorder;
        resp["orderCount"] = p.ordercount;
        // the day's sale target (SaleTargetWindow reads the same answer)
        JToken target = Seed["shop"]["saleTarget"];
        foreach (string f in new[] { "id", "item", "num", "gem" }) resp[f] = target[f];
        resp["status"] = new JArray(p.sold);
        resp["prize"] = p.targetprize;
    }

    /// <summary>The sale target's prize: its gems, once, when the counter sold all it asks (the answer's gem is what was won).</summary>
    void SaleTargetPrize(JObject resp, Player p)
    {
        JToken target = Seed["shop"]["saleTarget"];
        if (p.targetprize != 0 || target["num"].Where((n, i) => p.sold[i] < (int)n).Any()) { resp["result"] = Failed; return; }
        p.targetprize = 1;
        p.gem += (int)target["gem"];
        resp["gem"] = target["gem"];
    }

    void CSRetShopDailyRefresh(JObject req, JObject resp, Player p)
    {
        if (!Pay(p, (int)EGameItemType.EITEM_TYPE_GEM, (int)Seed["answers"]["SCRetShopDailyMission"]["freshcast"])) { resp["result"] = NotEnoughGems; return; }
        Board(p);
        foreach (int[] o in p.shoporders) { o[0] = NextOrder(p); o[1] = 0; }
        resp["orders"] = Board(p);
        resp["gem"] = p.gem;
    }

    void CSRetShopDailyClearCD(JObject req, JObject resp, Player p)
    {
        Board(p);
        int slot = (int)req["orderIndex"] - 1;
        if (slot < 0 || slot >= p.shoporders.Count) { resp["result"] = BadParas; return; }
        if (!Pay(p, (int)EGameItemType.EITEM_TYPE_GEM, (int)Seed["answers"]["SCRetShopDailyMission"]["cdcast"])) { resp["result"] = NotEnoughGems; return; }
        p.shoporders[slot][1] = 0;
        resp["orders"] = Board(p);
        resp["gem"] = p.gem;
    }

    void SCRetShopDailyMissionPrize(JObject req, JObject resp, Player p)
    {
        if ((int)req["order"] == 0) { SaleTargetPrize(resp, p); return; }     // GetDailyPrize asks with no order
        Board(p);
        int slot = (int)req["order"] - 1;
        if (slot < 0 || slot >= p.shoporders.Count || p.shoporders[slot][1] > Now || p.ordercount == 0) { resp["result"] = Failed; return; }
        JToken order = ShopOrders["order"].First(o => (int)o["id"] == p.shoporders[slot][0]);
        // the garments given: owned, of the order's level, as many as it asks; they are sold at their price
        var given = req["cloth"].Select(c => (id: (int)c["id"], num: (int)c["num"])).ToList();
        var prices = Rows("SELECT ID, Lv, Price FROM attire").ToDictionary(r => (int)r["ID"]);
        if (given.Sum(c => c.num) < (int)order["num"]
            || given.Any(c => c.num <= 0 || !prices.ContainsKey(c.id) || (int)prices[c.id]["Lv"] != (int)order["lv"]
                || (p.clothes.TryGetValue(c.id, out int n) ? n : 0) < c.num)) { resp["result"] = BadParas; return; }
        int sold = 0;
        foreach (var c in given)
        {
            Add(p.clothes, c.id, -c.num);
            sold += c.num * (int)prices[c.id]["Price"];
        }
        p.gold += sold;
        resp["sgold"] = sold;
        resp["prize"] = order["prize"].DeepClone();
        foreach (JToken prize in order["prize"]) Give(p, (int)prize["type"], (int)prize["param"]);
        p.shoporders[slot] = new[] { NextOrder(p), (int)(Now + (int)Seed["answers"]["SCRetShopDailyMission"]["cdsum"]) };
        p.ordercount--;
        Enliven(p, EEnlivenCensusIndx.EENLIVENCENSUS_DSALEMISSION_FINISH);
        p.cens[(int)ELadiesCensusIndx.ECENSUSINDX_MISSIONDAILYSALE_FINISHNUM]++;
        // a finished order brings the advance order's customer, when none waits
        if (p.superorder == 0) p.superorder = (int)ShopOrders["senior"][0]["id"];
        resp["orders"] = Board(p);
        resp["superOrder"] = p.superorder;
        resp["orderCount"] = p.ordercount;
        resp["gold"] = p.gold;
        resp["gem"] = p.gem;
    }

    /// <summary>A garment given for the advance order (flag 1: the one its customer wants) or for a mission order (flag 1: of its level).</summary>
    void SCRetFinishShopOrderMission(JObject req, JObject resp, Player p)
    {
        int order = (int)req["order"], cloth = (int)req["cloth"];
        JToken senior = order != 0 && order == p.superorder ? ShopOrders["senior"].First(o => (int)o["id"] == order) : null;
        JToken mission = senior == null && MissionOrders(p).Contains(order) ? Seed["shop"]["missionOrders"].First(o => (int)o["id"] == order) : null;
        if (senior == null && mission == null || !p.clothes.ContainsKey(cloth)) { resp["result"] = Failed; return; }
        Add(p.clothes, cloth, -1);
        bool ok = senior != null ? cloth == (int)senior["cloth"]
            : Rows("SELECT Lv FROM attire WHERE ID = " + cloth).Any(r => (int)r["Lv"] == (int)mission["lv"]);
        var prize = ok ? (JArray)(senior ?? mission)["prize"].DeepClone() : new JArray();
        foreach (JToken item in prize) Give(p, (int)item["type"], (int)item["param"]);
        if (senior != null) p.superorder = 0;
        else p.missionorders.Remove(order);
        if (senior != null && ok)
        {
            Enliven(p, EEnlivenCensusIndx.EENLIVENCENSUS_ORDERMISSION_FINISH);
            p.cens[(int)ELadiesCensusIndx.ECENSUSINDX_MISSIONORDER_FINISHNUM]++;
        }
        resp["flag"] = ok ? 1 : 0;
        resp["gold"] = prize;
        resp["orderCount"] = p.ordercount;
    }

    void SCRetShopOrderCancle(JObject req, JObject resp, Player p) { p.superorder = 0; }

    List<int> MissionOrders(Player p)
    {
        return p.missionorders ?? (p.missionorders = Seed["shop"]["missionOrders"].Select(o => (int)o["id"]).ToList());
    }

    void SCRetShopOrderMissionInit(JObject req, JObject resp, Player p) { resp["orders"] = new JArray(MissionOrders(p)); }

    /// <summary>Quick buy: gold or power for gems, at the seed's price of that amount.</summary>
    void QuickBuy(JObject resp, Player p, string what, int num, ref int owned)
    {
        JToken price = Seed["shop"]["quickBuy"][what][num.ToString()];
        if (price == null) { resp["result"] = BadParas; return; }
        if (!Pay(p, (int)EGameItemType.EITEM_TYPE_GEM, (int)price)) { resp["result"] = NotEnoughGems; return; }
        owned += num;
        resp[what] = owned;
        resp["gems"] = p.gem;
    }

    void SCRetPurchaseForGold(JObject req, JObject resp, Player p) { QuickBuy(resp, p, "gold", (int)req["gold"], ref p.gold); }

    void SCRetPurchaseForPower(JObject req, JObject resp, Player p) { QuickBuy(resp, p, "power", (int)req["power"], ref p.power); }

    /// <summary>The material streets open to the player: all of the street table's.</summary>
    void SCRetBStreetInfo(JObject req, JObject resp, Player p) { resp["street"] = new JArray(Rows("SELECT ID FROM street").Select(r => r["ID"])); }

    /// <summary>Another player's shop, in turn.</summary>
    void SCLadyShopInfo(JObject req, JObject resp, Player p)
    {
        var shops = (JArray)Seed["shops"];
        foreach (JProperty f in ((JObject)shops[p.shopsvisited++ % shops.Count]).Properties())
            if (resp[f.Name] != null) resp[f.Name] = f.Value.DeepClone();
    }

    /// <summary>A garment bought from another player's counter for its price in gems; it leaves her counter.</summary>
    void SCBuyOnlineSaleResult(JObject req, JObject resp, Player p)
    {
        JToken shop = Seed["shops"].FirstOrDefault(s => (string)s["uid"] == (string)req["owneruid"]);
        int indx = (int)req["indx"];
        if (shop == null || indx < 0 || indx > 5 || (int)shop["slots"][indx] == 0 || (int)shop["slots"][indx] != (int)req["iid"]
            || (int)shop["price"][indx] != (int)req["price"]) { resp["result"] = 3; return; }     // the seller's counter changed
        if (!Pay(p, (int)EGameItemType.EITEM_TYPE_GEM, (int)req["price"])) { resp["result"] = NotEnoughGems; return; }
        Add(p.clothes, (int)req["iid"], 1);
        shop["slots"][indx] = 0;
        shop["price"][indx] = 0;
        resp["oweruid"] = shop["uid"];
    }

    /// <summary>A challenge to a shop's owner: her attire's score against the other's; the winner gets more stars (material 76).</summary>
    void SCRetChallengeResult(JObject req, JObject resp, Player p)
    {
        JToken lady = Seed["shops"].FirstOrDefault(s => (string)s["uid"] == (string)req["defier"]);
        if (p.challtimes < 0) p.challtimes = (int)Seed["answers"]["SCRetLadiesInfo"]["chall"]["times"];
        if (lady == null) { resp["result"] = Failed; return; }
        if (p.challtimes == 0) { resp["result"] = (int)Notice.ENotice_Challenge_NoFreePt; return; }
        if (p.challavt == string.Empty) { resp["result"] = (int)Notice.ENotice_ChalleageMustSetAvts; return; }
        p.challtimes--;
        bool win = p.challscore > (int)lady["score"];
        int star = win ? 3 : 1;
        Add(p.materials, 76, star);
        Enliven(p, EEnlivenCensusIndx.EENLIVENCENSUS_CHALLEAGELADIES);
        p.cens[(int)(win ? ELadiesCensusIndx.ECENSUSINDX_CHALLEAGE_WIN : ELadiesCensusIndx.ECENSUSINDX_CHALLEAGE_LOSE)]++;
        resp["win"] = win ? 1 : 0;
        resp["star"] = star;
        resp["times"] = p.challtimes;
        resp["savt"] = p.challavt;
        resp["sscore"] = p.challscore;
        foreach (string f in new[] { "uid", "name", "avt", "score" }) resp[f] = lady[f];
    }

    /// <summary>A new floor or carpet for the shop, at its price in the floor or carpet table.</summary>
    void Refit(JObject resp, Player p, string table, int id, ref int refit)
    {
        JObject row = Rows("SELECT Money FROM " + table + " WHERE ID = " + id).FirstOrDefault();
        if (row == null) { resp["result"] = BadParas; return; }
        if (!Pay(p, (int)EGameItemType.EITEM_TYPE_MONEY, (int)row["Money"])) { resp["result"] = NotEnoughGold; return; }
        refit = id;
        resp["money"] = p.gold;
    }

    void SCRetModifyShopFloor(JObject req, JObject resp, Player p) { Refit(resp, p, "floor", (int)req["floor"], ref p.floor); }

    void SCRetModifyShopCarpet(JObject req, JObject resp, Player p) { Refit(resp, p, "carpet", (int)req["carpet"], ref p.carpet); }

    void SCRetOnlineWhoisInfo(JObject req, JObject resp, Player p)
    {
        resp["slots"] = new JArray(p.online);
        resp["price"] = new JArray(p.onlineprice);
    }

    /// <summary>A garment consigned to other players (VIP privilege "sale"): it leaves the depot; the one it replaces comes back.</summary>
    void SCAddOnlineSaleResult(JObject req, JObject resp, Player p)
    {
        int indx = (int)req["indx"], iid = (int)req["iid"];
        if ((int)Seed["answers"]["SCRetLadiesInfo"]["vipinfo"]["privilege"][p.vip]["sale"] == 0 || indx < 0 || indx > 5
            || !p.clothes.ContainsKey(iid)) { resp["result"] = Failed; return; }
        resp["oiid"] = p.online[indx];
        if (p.online[indx] != 0) Add(p.clothes, p.online[indx], 1);
        Add(p.clothes, iid, -1);
        p.online[indx] = iid;
        p.onlineprice[indx] = (int)req["price"];
    }

    void SCOffOnlineSaleResult(JObject req, JObject resp, Player p)
    {
        int indx = (int)req["indx"];
        if (indx < 0 || indx > 5 || p.online[indx] == 0) { resp["result"] = Failed; return; }
        resp["iid"] = p.online[indx];
        Add(p.clothes, p.online[indx], 1);
        p.online[indx] = p.onlineprice[indx] = 0;
    }
}
