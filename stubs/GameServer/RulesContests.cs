// The server stand-in's rules for the 1v1 duel (the heart arena) and the beauty, display and theme contests.
// World data: seed.json "heartarena" (ticket, prize boards, the win's money, the opponents); the themes and the
// garments' scores come from the game's table "competition" (a garment scores the value listed for it in its part).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    const int NotEnoughStar = 15, HeartInvalidToken = 38, HeartMinPrizeScore = 40, HeartStillAlive = 41, Star = 76, TicketStar = 3;

    partial class Player
    {
        public int heartjoins, heartwins, heartbest, heartboard, heartscore;
        public bool heartdead;
        public string hearttoken = string.Empty, heartavt = string.Empty;
    }

    JObject Arena => (JObject)Seed["heartarena"];

    void SCRetHeartArenaMatchInfo(JObject req, JObject resp, Player p)
    {
        resp["ctx"] = new JObject { ["type"] = Arena["type"], ["cost"] = Arena["cost"], ["freeCount"] = FreeCount(p) };
    }

    int FreeCount(Player p) { return Math.Max(0, (int)Arena["free"] - p.heartjoins); }

    void SCRetJoinHeartMatch(JObject req, JObject resp, Player p)
    {
        int type = (int)Arena["type"], cost = FreeCount(p) > 0 ? 0 : (int)Arena["cost"];
        if (cost > 0 && type == TicketStar)     // the ticket's kinds as the game reads them: 1 gold, 2 gems, 3 stars
        {
            if ((p.materials.TryGetValue(Star, out int stars) ? stars : 0) < cost) { resp["result"] = NotEnoughStar; return; }
            Add(p.materials, Star, -cost);
        }
        else if (cost > 0 && !Pay(p, type, cost)) { resp["result"] = type == (int)EGameItemType.EITEM_TYPE_GEM ? NotEnoughGems : NotEnoughGold; return; }
        p.heartjoins++;
        Enliven(p, EEnlivenCensusIndx.EENLIVENCENSUS_HEARTARENA_FINISH);
        p.hearttoken = p.uid + "-" + p.heartjoins;
        p.heartwins = 0;
        p.heartdead = false;
        p.heartboard = 0;
        resp["token"] = p.hearttoken;
        resp["type"] = type;
        resp["cost"] = cost;
        resp["freeCount"] = FreeCount(p);
        Board(resp, p);
    }

    /// <summary>The prize board in force: gems and garments for the wins 3 to 10.</summary>
    void Board(JObject resp, Player p)
    {
        var boards = (JArray)Arena["boards"];
        JToken board = boards[p.heartboard % boards.Count];
        resp["gems"] = board["gems"].DeepClone();
        resp["cloth"] = board["cloth"].DeepClone();
    }

    void SCRetHeartArenaNewPrize(JObject req, JObject resp, Player p)
    {
        if ((string)req["token"] != p.hearttoken) { resp["result"] = HeartInvalidToken; return; }
        if (!Pay(p, (int)EGameItemType.EITEM_TYPE_GEM, (int)Arena["reroll"])) { resp["result"] = NotEnoughGems; return; }
        p.heartboard++;
        resp["rgems"] = p.gem;
        Board(resp, p);
    }

    /// <summary>The opponent of the player's next duel: the seed's opponents in turn, by the wins so far.</summary>
    JObject Opponent(Player p)
    {
        var all = (JArray)Arena["opponents"];
        return (JObject)all[p.heartwins % all.Count];
    }

    JObject Theme(int id) { return Rows("SELECT * FROM competition WHERE ID = " + id).FirstOrDefault(); }

    void SCRetSearchHeartMatch(JObject req, JObject resp, Player p)
    {
        if ((string)req["token"] != p.hearttoken || p.heartdead) { resp["result"] = HeartInvalidToken; return; }
        JObject other = Opponent(p), theme = Theme((int)other["themeid"]);
        resp["match"] = p.hearttoken + "-" + p.heartwins;
        foreach (string f in new[] { "uid", "name", "score", "themeid" }) resp[f] = other[f];
        resp["theme"] = theme["Name"];
        // the garments to choose from: the theme's, part by part
        resp["cloths"] = new JArray(Enumerable.Range(1, 15).SelectMany(k => Ids((string)theme["Cloths" + k])));
    }

    static IEnumerable<int> Ids(string list) { return list.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse); }

    /// <summary>An outfit's score in a theme: each garment the value the theme's table row lists for it in its part.</summary>
    int ThemeScore(int themeid, string avt)
    {
        JObject theme = Theme(themeid);
        int score = 0;
        foreach (int id in (avt ?? string.Empty).Split(',').Take(15).Select(s => int.TryParse(s, out int n) ? n : 0).Where(id => id >= 1000))
        {
            List<int> cloths = Ids((string)theme["Cloths" + id / 1000]).ToList(), vals = Ids((string)theme["Vals" + id / 1000]).ToList();
            int at = cloths.IndexOf(id);
            if (at >= 0 && at < vals.Count) score += vals[at];
        }
        return score;
    }

    void SCRetHeartArenaCommitResult(JObject req, JObject resp, Player p)
    {
        if ((string)req["token"] != p.hearttoken) { resp["result"] = HeartInvalidToken; return; }
        p.heartavt = (string)req["avt"];
        p.heartscore = ThemeScore((int)req["themeid"], p.heartavt);
    }

    void SCRetHeartMatchResult(JObject req, JObject resp, Player p)
    {
        JObject other = Opponent(p);
        bool win = p.heartscore > (int)other["score"];
        resp["succ"] = win ? 1 : 0;
        resp["money"] = win ? Arena["money"] : 0;
        resp["theme"] = Theme((int)other["themeid"])["Name"];
        foreach (string f in new[] { "uid", "name", "avt", "score" }) resp[f] = other[f];
        resp["savt"] = p.heartavt;
        resp["sscore"] = p.heartscore;
        if (win)
        {
            p.gold += (int)Arena["money"];
            p.heartwins++;
            p.heartbest = Math.Max(p.heartbest, p.heartwins);
        }
        else p.heartdead = true;
    }

    void SCRetGetHeartArenaPrize(JObject req, JObject resp, Player p)
    {
        if ((string)req["token"] != p.hearttoken) { resp["result"] = HeartInvalidToken; return; }
        if (p.heartwins < 3) { resp["result"] = HeartMinPrizeScore; return; }
        var board = new JObject();
        Board(board, p);
        int gems = (int)board["gems"][p.heartwins - 3], cloth = (int)board["cloth"][p.heartwins - 3];
        p.gem += gems;
        if (cloth != 0) Add(p.clothes, cloth, 1);
        resp["gems"] = gems;
        resp["cloth"] = cloth;
        p.hearttoken = string.Empty;
    }

    void SCRetHeartArenaAgain(JObject req, JObject resp, Player p)
    {
        if ((string)req["token"] != p.hearttoken) { resp["result"] = HeartInvalidToken; return; }
        if (!p.heartdead) { resp["result"] = HeartStillAlive; return; }
        if (!Pay(p, (int)EGameItemType.EITEM_TYPE_GEM, Common.CalcHeartAgainGems(p.heartwins))) { resp["result"] = NotEnoughGems; return; }
        p.heartdead = false;
        resp["gem"] = p.gem;
    }

    void SCRetHeartArenaRanking(JObject req, JObject resp, Player p)
    {
        var ranking = ((JArray)resp["ranking"]).Select(r => (JObject)r).ToList();
        if (p.heartbest > 0) ranking.Add(new JObject { ["name"] = p.name, ["score"] = p.heartbest });
        resp["ranking"] = new JArray(ranking.OrderByDescending(r => (int)r["score"]));
    }
}

// the beauty contest (judging and the rater's prize), the display contest, the theme contest
public partial class GameServer
{
    const int CanNotEvaSelf = 49, CanNotEvaSame = 50;

    partial class Player
    {
        public int beautyfree = -1, beautyuse, flashscore, themescore;
        public long beautysince;
        public string beautyavt, flashavt;
        public List<string> judged = new List<string>();
    }

    JObject Beauty => (JObject)Seed["beauty"];

    /// <summary>Her free votes: one comes back every "time" seconds, up to the seed's free votes (as ScoreMatchWindow counts them).</summary>
    int BeautyFree(Player p)
    {
        int max = (int)Beauty["free"], every = (int)Beauty["time"];
        long back = (Now - p.beautysince) / every;
        p.beautyfree = (int)Math.Max(p.beautyfree, Math.Min(max, Math.Max(p.beautyfree, 0) + back));
        p.beautysince = p.beautyfree >= max ? Now : p.beautysince + back * every;
        return p.beautyfree;
    }

    void SCRetBeautyLady(JObject req, JObject resp, Player p)
    {
        JToken lady = Beauty["contestants"].FirstOrDefault(c => (string)c["uid"] != p.uid && !p.judged.Contains((string)c["uid"]));
        if (lady == null) { resp["result"] = CanNotEvaSame; return; }
        foreach (string f in new[] { "uid", "name", "avt" }) resp[f] = lady[f];
        resp["free"] = BeautyFree(p);
        resp["use"] = p.beautyuse;
        resp["time"] = Beauty["time"];
    }

    void SCRetBeautyLadyEva(JObject req, JObject resp, Player p)
    {
        string oid = (string)req["oid"];
        if (oid == p.uid) { resp["result"] = CanNotEvaSelf; return; }
        if (p.judged.Contains(oid)) { resp["result"] = CanNotEvaSame; return; }
        if (BeautyFree(p) <= 0) { resp["result"] = Failed; return; }
        p.judged.Add(oid);
        p.beautyfree--;
        p.beautyuse++;
        resp["eva"] = req["eva"];
        resp["free"] = p.beautyfree;
        resp["time"] = Beauty["time"];
    }

    void SCRetRaterPrize(JObject req, JObject resp, Player p)
    {
        int need = (int)AinGetTargetUseNum.UseNum;
        if (p.beautyuse < need) { resp["result"] = Failed; return; }
        p.beautyuse -= need;
        p.gold += (int)Beauty["raterprize"];
        resp["money"] = Beauty["raterprize"];
    }

    void SCRetJoinBeautyContest(JObject req, JObject resp, Player p) { p.beautyavt = (string)req["avt"]; }

    void SCRetJoinFlashing(JObject req, JObject resp, Player p)
    {
        p.flashavt = (string)req["avt"];
        p.flashscore = (int)req["score"];
    }

    /// <summary>A ranking of the seed's ladies and, once she took part, the player (uid, name, avt, score), the best first.</summary>
    static List<JObject> Ranked(JToken seed, Player p, bool joined, string avt, int score)
    {
        var ranking = seed.Select(r => (JObject)r).Where(r => (string)r["uid"] != p.uid).ToList();
        if (joined) ranking.Add(new JObject { ["uid"] = p.uid, ["name"] = p.name, ["avt"] = avt ?? string.Empty, ["score"] = score });
        return ranking.OrderByDescending(r => (int)r["score"]).ToList();
    }

    void SCRetBeautyTodayRanking(JObject req, JObject resp, Player p)
    {
        resp["ranking"] = new JArray(Ranked(resp["ranking"], p, p.beautyavt != null, p.beautyavt, 0));
    }

    void SCRetFlashingRanking(JObject req, JObject resp, Player p)
    {
        List<JObject> ranking = Ranked(resp["flashingranking"], p, p.flashavt != null, p.flashavt, p.flashscore);
        resp["flashingranking"] = new JArray(ranking);
        resp["ranking"] = ranking.FindIndex(r => (string)r["uid"] == p.uid) + 1;
    }

    void SCRetCompetitionTheme(JObject req, JObject resp, Player p)
    {
        int cost = (int)Seed["theme"]["cost"];
        if ((p.materials.TryGetValue(Star, out int stars) ? stars : 0) < cost) { resp["result"] = NotEnoughStar; return; }
        Add(p.materials, Star, -cost);
        resp["themes"] = new JArray(Rows("SELECT ID FROM competition ORDER BY ID").Select(r => r["ID"]));
    }

    void SCRetCompetitionCommitScore(JObject req, JObject resp, Player p) { p.themescore = Math.Max(p.themescore, (int)req["score"]); }

    void SCRetCompetitionRanking(JObject req, JObject resp, Player p)
    {
        List<JObject> ranking = Ranked(resp["ranking"], p, p.themescore > 0, null, p.themescore);
        resp["ranking"] = new JArray(ranking);
        resp["mineranking"] = ranking.FindIndex(r => (string)r["uid"] == p.uid) + 1;
    }
}

// the outfit the player's shop defends challenges with (the dressing room's PK mode)
public partial class GameServer
{
    partial class Player
    {
        public string challavt = string.Empty;
        public int challscore;
    }

    void SCRetChallengeCommitAvt(JObject req, JObject resp, Player p)
    {
        p.challavt = (string)req["avt"];
        p.challscore = (int)req["score"];
    }
}
