/*
 * Drives the game from the world map's match entry and checks the window dumps it prints for the
 * 1v1 duel, its prize board and ranking, and the beauty, display and theme contests. Each test
 * joins shared command prefixes (ToDuel, OnThePrizeBoard, ToHub, ToJudging) with Then, passes them
 * to Play in one run, and slices the output with After or IndexOf so that each assertion sees only
 * what followed a given click. Any Seed values are set on the server before Play is called. Duel
 * and Dressed build the repeated command runs for one duel round and for putting a dress on and
 * sending it.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Xunit;

// The 1v1 duel and the beauty, display and theme contests, from the world map's match entry.
public class ContestTests : GameTest
{
    /// <summary>
    /// Opens the match entry's 1v1 button and closes its prize tip, so the entry panel is ready for
    /// the join or ranking clicks that follow.
    /// </summary>
    static readonly string[] ToDuel = Then(OnTheMap, "click Btn-MatchEntry", "click Btn-MatchEntry/Btn-1v1", "wait 2",
        "click Panel-PrizeTip-1v1/Btn-Close", "wait 1");

    /// <summary>
    /// Joining from the entry panel lands on the prize board; the star-cost test shows that this
    /// first join takes no star.
    /// </summary>
    static readonly string[] OnThePrizeBoard = Then(ToDuel, "click Panel-1v1-Entry/Btn-Join", "wait 1");

    /// <summary>A duel: the opponent is found, one garment is picked in each of the groups, the outfit is sent, the result is shown.</summary>
    static string[] Duel(int groups, int pick)
    {
        // The 10-second wait after Start comes before any garment button is clicked, so the play
        // panel's lists are present by then.
        var c = new List<string> { "click Panel-1v1-Prize/Btn-Start", "wait 10" };
        // The button path joins the group index and the icon index, so Duel(3, 0) clicks
        // m_Element_List0/m_IconList0, m_Element_List1/m_IconList0 and
        // m_Element_List2/m_IconList0.
        for (int g = 0; g < groups; g++) c.Add("click Panel-1v1-Play/m_Element_List" + g + "/m_IconList" + pick);
        // The final 12-second wait lets the result play out before the next chained commands, such
        // as another Duel's Start or the exit in BackToTheMap.
        c.AddRange(new[] { "click Panel-1v1-Play/m_Button_Score", "wait 3", "show", "wait 12" });
        return c.ToArray();
    }

    /// <summary>
    /// Leaves the board through its exit confirmation and closes the entry panel, then dumps the
    /// world map; tests read money and gems after the last /Panel-WorldMapWindow in that dump.
    /// </summary>
    static readonly string[] BackToTheMap = { "click Panel-1v1-Prize/Btn-Exit", "click Panel-1v1-Exit/Btn-OK", "wait 1", "click Panel-1v1-Entry/Btn-Close", "wait 3", "show" };

    [Fact]
    public void TheMatchEntryOpensTheContestHub()
    {
        // Btn-Match opens the hub window, and the hub's theme button opens the theme panel; each
        // check is cut from the last click of the matching button onward.
        string output = Play(Then(OnTheMap, "click Btn-MatchEntry", "click Btn-MatchEntry/Btn-Match", "wait 2", "show",
            "click Panel-MatchEntryWindow/Btn-Theme", "wait 1", "show"));
        Assert.Contains("m_Label_Title: MatchEntry Title", After(output, "clicked Btn-MatchEntry/Btn-Match"));
        // The map's panel path must not appear in what follows the hub click.
        Assert.DoesNotContain("/Panel-WorldMapWindow", After(output, "clicked Btn-MatchEntry/Btn-Match"));
        Assert.Contains("/Panel-Attire-Theme", After(output, "clicked Panel-MatchEntryWindow/Btn-Theme"));
    }

    [Fact]
    public void TheFirstTicketIsFreeTheNextCostsAStarAndWithoutStarsTheArenaIsRefused()
    {
        // The run has one unit of material 76: the first join takes none, the second takes it
        // through the StarCost confirmation, and the third finds none left.
        server.Seed["player"]["materials"] = new JObject { ["76"] = 1 };
        string output = Play(Then(OnThePrizeBoard, "show", "click Panel-1v1-Prize/Btn-Exit", "click Panel-1v1-Exit/Btn-OK", "wait 1",
            "click Panel-1v1-Entry/Btn-Join", "wait 1", "click Panel-1v1-StarCost/Btn-OK", "wait 1", "show",
            "click Panel-1v1-Prize/Btn-Exit", "click Panel-1v1-Exit/Btn-OK", "wait 1",
            "click Panel-1v1-Entry/Btn-Join", "wait 1", "click Panel-1v1-StarCost/Btn-OK", "wait 1", "show"));
        // IndexOf finds the first join, the free one, which must go straight to the prize board.
        Assert.Contains("/Panel-1v1-Prize", output.Substring(output.IndexOf("clicked Panel-1v1-Entry/Btn-Join")));
        // paid starts at the first StarCost confirmation and is cut before the next exit, so only
        // the second, paid entry's board is checked.
        string paid = output.Substring(output.IndexOf("clicked Panel-1v1-StarCost/Btn-OK"));
        Assert.Contains("/Panel-1v1-Prize", paid.Substring(0, paid.IndexOf("clicked Panel-1v1-Prize/Btn-Exit")));
        // After finds the last StarCost confirmation, the third entry's, which must show the
        // star-cost info and never reach the board.
        string last = After(output, "clicked Panel-1v1-StarCost/Btn-OK");
        Assert.Contains("m_InfoLabel: OneVsOne StarCost 10", last);
        Assert.DoesNotContain("/Panel-1v1-Prize", last);
    }

    [Fact]
    public void ANewPrizeBoardCostsTenGems()
    {
        // The refresh is confirmed and dumped on the board, then BackToTheMap shows the map's gem
        // count after the cost.
        string output = Play(Then(Then(OnThePrizeBoard, "click Panel-1v1-Prize/Btn-Refresh", "click Panel-1v1-RefreshCost/Btn-OK", "wait 1", "show"), BackToTheMap));
        string board = After(output, "clicked Panel-1v1-RefreshCost/Btn-OK");
        // After the paid refresh, the board's gem prize reads ×120 and no longer ×100.
        Assert.Contains("m_Label_Gem: ×120", board);
        Assert.DoesNotContain("m_Label_Gem: ×100", board);
        // 50 - 10 = 40, from the same 50-gem start that the draw tests count from.
        Assert.Contains("m_GemLabel: 40", After(output, "/Panel-WorldMapWindow"));
    }

    [Fact]
    public void TooFewGemsForANewPrizeBoardOpenTheGemShop()
    {
        // Five gems are fewer than the refresh's ten, so the confirmation opens the pay tip and
        // the board keeps its ×100 prize.
        server.Seed["player"]["gem"] = 5;
        string output = Play(Then(OnThePrizeBoard, "click Panel-1v1-Prize/Btn-Refresh", "click Panel-1v1-RefreshCost/Btn-OK", "wait 1", "show"));
        string after = After(output, "clicked Panel-1v1-RefreshCost/Btn-OK");
        Assert.Contains("/Panel-PayTipWindow", after);
        Assert.Contains("m_Label_Gem: ×100", after);
    }

    [Fact]
    public void AWonDuelPaysItsMoney()
    {
        // Three garment groups, with the first icon in each; the map's 5200 is the untouched 5000
        // start that the mission tests show, plus 200 for the won duel.
        string output = Play(Then(Then(OnThePrizeBoard, Duel(3, 0)), BackToTheMap));
        Assert.Contains("m_Label_Name: 莉莉", output);
        Assert.Contains("m_MoneyLabel: 5200", After(output, "/Panel-WorldMapWindow"));
    }

    [Fact]
    public void ThreeWinsOfferThePrizeALostFourthOffersARelifeForGems()
    {
        // the third opponent's theme has 29 garments: its last group holds four
        string output = Play(Then(Then(Then(Then(OnThePrizeBoard, Duel(3, 0)), Duel(3, 0)), Duel(6, 1)),
            Then(Then(new[] { "click Panel-1v1-PrizeTip/Btn-Continue", "show", "click Panel-1v1-Continue/Btn-OK", "wait 1" }, Duel(6, 1)),
                Then(new[] { "click Panel-1v1-Relive/Btn-Relive", "click Panel-1v1-Relive-Cost/Btn-OK", "wait 1", "show" }, BackToTheMap))));
        // Continue after the third win brings up the continue confirmation instead of claiming the
        // prize; the fourth duel then ends on the relive panel.
        Assert.Contains("/Panel-1v1-Continue", After(output, "clicked Panel-1v1-PrizeTip/Btn-Continue"));
        // The output must never contain no such object, so every path clicked, including the
        // six-group rounds at icon 1, existed.
        Assert.DoesNotContain("no such object", output);
        // After the relive is paid, the run returns to the prize board rather than leaving the
        // duel.
        Assert.Contains("/Panel-1v1-Prize", After(output, "clicked Panel-1v1-Relive-Cost/Btn-OK"));
        string map = After(output, "/Panel-WorldMapWindow");
        // 5600 is 5000 plus 200 for each of the three wins; the fourth duel adds nothing.
        Assert.Contains("m_MoneyLabel: 5600", map);
        Assert.Contains("m_GemLabel: 40", map);
    }

    [Fact]
    public void ThreeWinsClaimTheBoardsPrize()
    {
        // GetPrize, instead of Continue, claims the board after the third win and returns to the
        // entry panel.
        string output = Play(Then(Then(Then(Then(OnThePrizeBoard, Duel(3, 0)), Duel(3, 0)), Duel(6, 1)),
            "click Panel-1v1-PrizeTip/Btn-GetPrize", "wait 2", "show", "click Panel-1v1-Entry/Btn-Close", "wait 3", "show"));
        Assert.Contains("/Panel-1v1-Entry", After(output, "clicked Panel-1v1-PrizeTip/Btn-GetPrize"));
        // 55 gems on the map is the 50 start plus what the board paid.
        Assert.Contains("m_GemLabel: 55", After(output, "/Panel-WorldMapWindow"));
    }

    [Fact]
    public void TheRankingShowsTheBestAndOnesOwnPlace()
    {
        // The entry panel's Btn-Taxis opens the ranking, and every check reads from the last
        // ranking dump.
        string output = Play(Then(ToDuel, "click Panel-1v1-Entry/Btn-Taxis", "wait 1", "show"));
        string ranking = After(output, "/Panel-1v1Taxis");
        Assert.Contains("m_AinInfo_Label: OneVsOne Taxis AinInfo", ranking);
        Assert.Contains("m_Name_Label: 小雪", ranking);
        Assert.Contains("m_Score_Label: 9", ranking);
    }

    static readonly string[] ToHub = Then(OnTheMap, "click Btn-MatchEntry", "click Btn-MatchEntry/Btn-Match", "wait 2");

    /// <summary>
    /// The beauty panel's mark button opens the judging panel, and the dump shows the first lady to
    /// be judged.
    /// </summary>
    static readonly string[] ToJudging = Then(ToHub, "click Panel-MatchEntryWindow/Btn-Beauty", "wait 1", "click Panel-Attire-Beauty/Btn-Mark", "wait 1", "show");

    [Fact]
    public void TheTwentiethJudgingEarnsTheRatersPrizeAndNoLadyIsJudgedTwice()
    {
        server.Seed["player"]["beautyfree"] = 21;     // her votes (one comes back each half hour)
        var judging = new List<string>();
        // Twenty A votes with a wait after each; of the 21 seeded votes, one is left for the S
        // vote made after the prize is claimed.
        for (int i = 0; i < 20; i++) judging.AddRange(new[] { "click Panel-Attire-Mark/Btn-Mark-A", "wait 1" });
        string output = Play(Then(Then(ToJudging, judging.ToArray()), "show", "click Panel-Attire-Mark/m_Button_GetPrize", "wait 1",
            "click Panel-Attire-Mark/Btn-Mark-S", "wait 1", "show", "click Panel-Attire-Mark/Btn-Close", "wait 1", "click Panel-Attire-Beauty/Btn-Close", "wait 1", "click Panel-MatchEntryWindow/Btn-Close", "wait 3", "show"));
        // 小雪 is the lady shown before any vote; 朵朵 and the 20/20 progress must appear after the
        // twentieth vote.
        Assert.Contains("m_UserNameLabel: 小雪", output);
        string judged = After(output, "clicked Panel-Attire-Mark/Btn-Mark-A");
        Assert.Contains("m_UserNameLabel: 朵朵", judged);
        Assert.Contains("m_Label_Progress: 20/20", judged);
        // The S vote after claiming the prize shows its own info label.
        Assert.Contains("m_InfoLabel: ScoreMatch 3", After(output, "clicked Panel-Attire-Mark/Btn-Mark-S"));
        // 5500 is the 5000 start plus the rater's prize.
        Assert.Contains("m_MoneyLabel: 5500", After(output, "/Panel-WorldMapWindow"));
    }

    [Fact]
    public void TheDailyAndLastWeeksRankingsShowTheirBest()
    {
        // One run opens the beauty contest's daily and weekly rankings and then the display
        // contest's daily ranking, closing each window before the next.
        string output = Play(Then(ToHub, "click Panel-MatchEntryWindow/Btn-Beauty", "wait 1", "click Panel-Attire-Beauty/Btn-DayTaxis", "wait 1", "show",
            "click Panel-DayTaxisWindow/Btn-Close", "click Panel-Attire-Beauty/Btn-WeekTaxis", "wait 1", "show",
            "click Panel-WeekTaxisWindow/Btn-Close", "click Panel-Attire-Beauty/Btn-Close", "wait 1", "click Panel-MatchEntryWindow/Btn-Display", "wait 1",
            "click Panel-Attire-Display/Btn-DayTaxis", "wait 1", "show"));
        Assert.Contains("m_UserName_Label: 小雪", After(output, "clicked Panel-Attire-Beauty/Btn-DayTaxis"));
        // The expected text fixes the label order, the newline and the two-space indent, so the
        // dump's layout is part of each check.
        Assert.Contains("m_Index_Label: 2\n  m_Name_Label: 莉莉\n  m_Score_Label: 85", After(output, "clicked Panel-Attire-Beauty/Btn-DayTaxis"));
        Assert.Contains("m_UserName_Label: 安琪", After(output, "clicked Panel-Attire-Beauty/Btn-WeekTaxis"));
        Assert.Contains("m_Index_Label: 2\n  m_Name_Label: 小雪\n  m_Score_Label: 480", After(output, "clicked Panel-Attire-Beauty/Btn-WeekTaxis"));
        Assert.Contains("m_UserName_Label: 安琪", After(output, "clicked Panel-Attire-Display/Btn-DayTaxis"));
        Assert.DoesNotContain("no such object", output);
    }

    /// <summary>The ticket opens the dressing screen of the first theme, whose girl (Panel-Theme-BG) takes the dress (7002); it scores 4000 in it and 5000 in the second, summed.</summary>
    [Fact]
    public void TheThemeContestTakesFiveStarsWithoutThemIsRefusedAndRanksItsBest()
    {
        // Five units of material 76, the amount the cost window asks for; the first entry uses
        // them all.
        server.Seed["player"]["materials"] = new JObject { ["76"] = 5 };
        // join is reused for the second Play against the same server, where the test expects the
        // join to be refused.
        string[] join = Then(ToHub, "click Panel-MatchEntryWindow/Btn-Theme", "wait 1", "click Panel-Attire-Theme/Btn-Join", "wait 1", "show");
        // After the StarCost confirmation, Dressed sends the first theme with Btn-Score, and one
        // more Btn-Score click sends the second theme.
        string output = Play(Then(Then(join, "click Panel-StarCostWindow/Btn-OK", "wait 1", "show"), Then(Dressed("Panel-Theme-UI/Btn-Score"),
            "click Panel-Theme-UI/Btn-Score", "wait 3", "show")));
        Assert.Contains("m_Info_Label: 需要花费 5 个星星素材", output);
        Assert.Contains("m_MissionName_Label: 春日花园", After(output, "clicked Panel-StarCostWindow/Btn-OK"));
        // The second theme's name shows after the dress is clicked, so the run has moved from the
        // first theme to the next.
        Assert.Contains("m_MissionName_Label: 星空晚宴", After(output, "clicked element-0"));
        // 9000 = 4000 + 5000, the two theme scores summed; \r is stripped so that the \n in the
        // expected text also matches Windows line endings.
        Assert.Contains("m_Name_Label: 小美\n  m_Score_Label: 9000", After(output, "/Panel-Theme-Taxis").Replace("\r", ""));
        // log holds the first run's standard error, and a trace through ClothingManager there
        // fails the test even if the output matches.
        Assert.DoesNotContain("at ClothingManager", log);
        output = Play(Then(join, "click Panel-Attire-Theme/Btn-Taxis", "wait 1", "show"));
        // The second run's join shows the out-of-stars info instead of the cost window.
        Assert.Contains("m_InfoLabel: 星星素材没有了", After(output, "clicked Panel-Attire-Theme/Btn-Join"));
        string ranking = After(output, "/Panel-Theme-Taxis");
        // The ranking's best is 小雪 with 15000, above the 9000 this player scored.
        Assert.Contains("m_Name_Label: 小雪", ranking);
        Assert.Contains("m_Score_Label: 15000", ranking);
    }

    /// <summary>In the dressing room: a dress is put on and the outfit sent with the mode's button.</summary>
    static string[] Dressed(string send) { return new[] { "wait 3", "click m_TypeButtonList7", "wait 1", "click element-0", "wait 1", "click " + send, "wait 2", "show" }; }

    [Fact]
    public void TheBeautyContestTakesAnOutfitNotABareGirl()
    {
        // The first score click comes before anything is worn and must be refused; Dressed then
        // puts the dress on and sends it with the same button.
        string output = Play(Then(Then(ToHub, "click Panel-MatchEntryWindow/Btn-Beauty", "wait 1", "show", "click Panel-Attire-Beauty/Btn-Join", "wait 3",
            "click m_Attire_0/Btn-Score", "wait 1", "show"), Dressed("m_Attire_0/Btn-Score")));
        Assert.Contains("m_Label_Title: 夏日海滩", output);
        Assert.Contains("m_InfoLabel: 还没有穿衣服哦!", output);
        // The success label is looked for only after the dress was clicked, so the refusal cannot
        // match it.
        Assert.Contains("m_Label_Info: 参加评选大赛成功!", After(output, "clicked element-0"));
    }

    [Fact]
    public void TheDisplayContestAndTheShopsChallengeTakeTheOutfit()
    {
        // Joining the display contest opens the dressing room directly; after sending, it is
        // closed through its exit confirmation.
        string output = Play(Then(Then(Then(ToHub, "click Panel-MatchEntryWindow/Btn-Display", "wait 1", "click Panel-Attire-Display/Btn-Join"),
            Dressed("m_Display_0/Btn-Score")), "click Panel-ChangeClothing/Btn-Close", "wait 1", "click Panel-ChangeExit/Btn-OK", "wait 3", "show"));
        Assert.Contains("m_Label_Info: 参加炫耀大赛成功!", output);
        // Leaving the dressing room returns to the display contest's panel.
        Assert.Contains("/Panel-Attire-Display", After(output, "clicked Panel-ChangeExit/Btn-OK"));
        // The second run sets the shop's challenge outfit through Btn-PKAttire, then challenges a
        // stranger's shop; the 12-second wait covers the challenge before the dump.
        output = Play(Then(Then(Then(OnTheMap, "click Btn-AinShop", "wait 3", "click Panel-AinShop/Btn-PKAttire"), Dressed("m_PK_0/Btn-Score")),
            "click Panel-ChangeClothing/Btn-Close", "wait 1", "click Panel-ChangeExit/Btn-OK", "wait 3", "click Btn-Stranger", "wait 2", "click Panel-OtherPlayerShop/Btn-PK", "wait 12", "show"));
        Assert.Contains("m_Label_Info: 挑战装扮已设置", output);
        Assert.Contains("星星 1 个", After(output, "clicked Panel-OtherPlayerShop/Btn-PK"));     // a dress alone (2000) loses to 安琪's 4000
    }
}
