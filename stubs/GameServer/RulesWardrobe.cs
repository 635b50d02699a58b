// The server stand-in's rules for the wardrobe: making garments, materials, the beauty salon, the dressing-room background.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    partial class Player
    {
        public int eye, mouth, adorn;       // the face chosen in the beauty salon
        public int bguse;                   // the dressing-room background in use
        public SortedDictionary<int, long> bgs = new SortedDictionary<int, long>();    // the backgrounds bought: until when (unix seconds)
    }

    static readonly Random roll = new Random();

    /// <summary>The recipe's materials and gold (NeedMoney, more for each rate step the player paid) are taken; it succeeds at the recipe's rate,
    /// 5 more for each step, plus the VIP level's make privilege.</summary>
    void SCRetMakeCloth(JObject req, JObject resp, Player p)
    {
        JObject recipe = Rows("SELECT * FROM recipe WHERE ID = " + (int)req["recipe"]).FirstOrDefault();
        if (recipe == null) { resp["result"] = (int)Notice.ENotice_Failed; return; }
        var stuff = Enumerable.Range(1, 6).Select(i => (id: (int)recipe["Stuff" + i], num: (int)recipe["Num" + i])).Where(s => s.id != 0).ToList();
        int steps = (int)req["lucky"];
        if (stuff.Any(s => (p.materials.TryGetValue(s.id, out int n) ? n : 0) < s.num)) resp["result"] = (int)Notice.ENotice_NotEnough_Material;
        else if (!Pay(p, (int)EGameItemType.EITEM_TYPE_MONEY, (int)recipe["NeedMoney"] + Common.CalPayoddsMoney(steps)))
            resp["result"] = (int)Notice.ENotice_NotEnoughtGold;
        else
        {
            foreach (var s in stuff) Add(p.materials, s.id, -s.num);
            int make = (int)Seed["answers"]["SCRetLadiesInfo"]["vipinfo"]["privilege"][p.vip]["make"];
            resp["flag"] = roll.Next(100) < (int)recipe["Lucky"] + 5 * steps + make;
            resp["cloth"] = (int)recipe["RewardItem"];
            if ((bool)resp["flag"]) Add(p.clothes, (int)recipe["RewardItem"], 1);
            Enliven(p, EEnlivenCensusIndx.EENLIVENCENSUS_CLOTHMAKE);
            p.cens[(int)ELadiesCensusIndx.ECENSUSINDX_CLOTHMAKE_MAKETIMES]++;
        }
        resp["gold"] = p.gold;
    }

    /// <summary>A higher material from its recipe (material_recipe: Num of the lower Stuff make one).</summary>
    void SCRetMaterialMake(JObject req, JObject resp, Player p)
    {
        JObject recipe = Rows("SELECT * FROM material_recipe WHERE ID = " + (int)req["id"]).FirstOrDefault();
        int src = recipe == null ? 0 : (int)recipe["Stuff"], dst = (int)req["id"];
        if (recipe == null || (p.materials.TryGetValue(src, out int have) ? have : 0) < (int)recipe["Num"]) { resp["result"] = (int)Notice.ENotice_NotEnough_Material; return; }
        Add(p.materials, src, -(int)recipe["Num"]);
        Add(p.materials, dst, 1);
        resp["src"] = src;
        resp["srcNum"] = p.materials.TryGetValue(src, out int left) ? left : 0;
        resp["dst"] = dst;
        resp["dstNum"] = p.materials[dst];
    }

    void SCRetBeautySalonChangeAvt(JObject req, JObject resp, Player p)
    {
        p.eye = (int)req["eye"];
        p.mouth = (int)req["mouth"];
        p.adorn = (int)req["adorn"];
    }

    /// <summary>A dressing-room background for its price and days (the seed's background list, priced as BuyAttireBG's list); it is put up.</summary>
    void SCRetBuyClothRoomBG(JObject req, JObject resp, Player p)
    {
        int id = (int)req["id"];
        JToken bg = Seed["answers"]["SCRetLadiesInfo"]["bgs"]["ctx"][id.ToString()];
        if (bg == null) { resp["result"] = (int)Notice.ENotice_Failed; return; }
        if (!Pay(p, (int)bg["type"], (int)bg["num"]))
        {
            resp["result"] = (int)((int)bg["type"] == (int)EGameItemType.EITEM_TYPE_GEM ? Notice.ENotice_NotEnoughGems : Notice.ENotice_NotEnoughtGold);
            return;
        }
        p.bgs[id] = Math.Max(p.bgs.TryGetValue(id, out long until) ? until : 0, DateTimeOffset.UtcNow.ToUnixTimeSeconds()) + (long)bg["day"] * 86400;
        p.bguse = id;
    }

    void SCRetModifyClothRoomBG(JObject req, JObject resp, Player p)
    {
        if (p.bgs.ContainsKey((int)req["id"])) p.bguse = (int)req["id"];
        else resp["result"] = (int)Notice.ENotice_Failed;
    }

    /// <summary>The login's face and backgrounds (SCRetLadiesInfo).</summary>
    void Wardrobe(JObject resp, Player p)
    {
        resp["eye"] = p.eye;
        resp["mouth"] = p.mouth;
        resp["adorn"] = p.adorn;
        resp["bgs"]["use"] = p.bguse;
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        resp["bgs"]["bglist"] = new JArray(p.bgs.Select(b => new JObject { ["id"] = b.Key, ["ts"] = b.Value - now }));
    }
}
