// The game server stand-in's rules for paying and sharing (see GameServer.cs): the store's goods from seed.json
// (SCRetStoreContent), payments that never go through unless a test sets Paid, and the gems a share gives.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    /// <summary>Whether a payment goes through: never in a run; only a test's own call may set it.</summary>
    public bool Paid;

    partial class Player
    {
        public int rmb;                                 // paid in all (fen)
        public List<int> packs = new List<int>();       // the VIP packs bought
        public int shares;                              // shares rewarded today
        public string sharelast = "";                   // the day of the last share rewarded
    }

    void SCRetStoreBuy(JObject req, JObject resp, Player p)
    {
        JToken goods = Seed["answers"]["SCRetStoreContent"]["ltGoods"].FirstOrDefault(g => (int)g["id"] == (int)req["iid"]);
        if (goods == null || p.vip < (int)goods["vip"] || p.packs.Contains((int)req["iid"]))
        {
            resp["result"] = (int)Notice.ENotice_Store_InvalidIID;
            return;
        }
        int currency = (int)goods["currency"], price = (int)goods["agio"] == 0 ? (int)goods["price"] : (int)goods["agio"];
        bool gold = currency == 1;     // ELadiesStoreCostCurrency.ESTORECOST_GOLD, else ESTORECOST_GEM
        if (!Pay(p, (int)(gold ? EGameItemType.EITEM_TYPE_MONEY : EGameItemType.EITEM_TYPE_GEM), price))
        {
            resp["result"] = (int)(gold ? Notice.ENotice_NotEnoughtGold : Notice.ENotice_NotEnoughGems);
            return;
        }
        foreach (JToken item in goods["items"]) Give(p, (int)item["type"], (int)item["param"]);
        if ((int)goods["vip"] >= 1) p.packs.Add((int)req["iid"]);
        resp["currency"] = currency;
        resp["price"] = price;
        resp["item"] = goods["items"].DeepClone();
    }

    void SCRetPayRMB(JObject req, JObject resp, Player p)
    {
        JToken goods = Seed["answers"]["SCRetStoreContent"]["ltPay"].FirstOrDefault(g => (int)g["id"] == (int)req["goodsid"]);
        if (!Paid || goods == null)
        {
            resp["result"] = Unpaid;
            return;
        }
        p.rmb += (int)req["rmb"];
        p.gem += (int)goods["gem"] + (int)goods["dona"];
        // the VIP level: the total paid against each level's threshold (0: the top level)
        var exp = (JArray)Seed["answers"]["SCRetLadiesInfo"]["vipinfo"]["exp"];
        while (p.vip < exp.Count && (int)exp[p.vip] > 0 && p.rmb >= (int)exp[p.vip]) p.vip++;
        resp["lv"] = p.vip;
        resp["cur"] = resp["newcur"] = p.rmb;
    }

    void SCAskPlatfromShare(JObject req, JObject resp, Player p)
    {
        if (p.sharelast != Today) p.shares = 0;      // a new day: shares rewarded again
        if (p.shares < (int)Seed["share"]["daily"])
        {
            p.shares++;
            p.sharelast = Today;
            p.gem += (int)Seed["share"]["gem"];
        }
        resp["times"] = p.shares;
        Enliven(p, EEnlivenCensusIndx.EENLIVENCENSUS_SHARE);
        p.cens[(int)ELadiesCensusIndx.ECENSUSINDX_SHARE_TIMES]++;
    }
}
