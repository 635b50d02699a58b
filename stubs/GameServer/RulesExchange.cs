// The server stand-in's rules for the daily suit exchange, the codes, the prize centre and the achievements (issue 14's jobs).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    const int NoPrize = 20, PrizeTaken = 24, ThemeInvalid = 0x21, ExchangedToday = 0x22;     // and Failed (RulesShop.cs)

    partial class Player
    {
        public string exchanged = string.Empty;     // the day of the last daily exchange (yyyy-MM-dd)
        public List<int> prizes = new List<int>();  // the flags of the prize centre's prizes taken
    }

    static string Today { get { return DateTime.UtcNow.ToString("yyyy-MM-dd"); } }

    // the day's theme (seed.json): the suit to be had and the six garments it takes; flag: not yet exchanged today
    void SCRetDailyExchangeTheme(JObject req, JObject resp, Player p) { resp["flag"] = p.exchanged != Today; }

    void SCRetDailyExchange(JObject req, JObject resp, Player p)
    {
        var theme = (JObject)Seed["answers"]["SCRetDailyExchangeTheme"];
        int[] need = theme["param"].Select(c => (int)c).ToArray();
        if ((int)req["theme"] != (int)theme["id"]) resp["result"] = ThemeInvalid;
        else if (p.exchanged == Today) resp["result"] = ExchangedToday;
        else if (need.Any(c => !p.clothes.ContainsKey(c))) resp["result"] = Failed;
        else
        {
            foreach (int c in need) Add(p.clothes, c, -1);
            foreach (JToken c in theme["theme"]) Add(p.clothes, (int)c, 1);
            Add(p.materials, Common.nMaterialStarID, (int)resp["stars"]);
            p.exchanged = Today;
        }
    }

    // the prize centre (seed.json "prizecenter"): the prizes the player has not taken; taking one gives its items once
    void SCRetPrize(JObject req, JObject resp, Player p)
    {
        resp["prizes"] = new JArray(Seed["prizecenter"].Where(z => !p.prizes.Contains((int)z["flag"])));
    }

    void SCRetGetPrize(JObject req, JObject resp, Player p)
    {
        JToken prize = Seed["prizecenter"].FirstOrDefault(z => (int)z["flag"] == (int)req["flag"]);
        if (prize == null) resp["result"] = NoPrize;
        else if (p.prizes.Contains((int)req["flag"])) resp["result"] = PrizeTaken;
        else
        {
            p.prizes.Add((int)req["flag"]);
            foreach (JToken item in prize["item"]) Give(p, (int)item["type"], (int)item["param"]);
            resp["items"] = prize["item"].DeepClone();
        }
    }
}
