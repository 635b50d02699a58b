// The server stand-in's rules for the wardrobe: making garments, materials, the beauty salon, the dressing-room background.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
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
}
