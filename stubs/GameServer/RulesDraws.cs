// The server stand-in's rules for the draws: the lucky roll, the egg, the street dial, the magic room (see GameServer.cs).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    partial class Player
    {
        public int luckyfree;   // free lucky rolls used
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
}
