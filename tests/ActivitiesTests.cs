/*
 * Drives the game through scripted click and wait steps and checks the shown text that Play
 * returns, with each test first seeding the server's player or answer data where it needs to.
 * Steps are joined with Then onto a starting sequence such as OnTheMap, NewPlayer or
 * ToStartWindow. Many assertions are narrowed with After to the output from a given "clicked" line
 * on. Repeated taps are checked by counting those clicked lines: a button that has gone leaves no
 * second line. Coin and gem figures add up through a run, so each expected number is the start
 * amount plus every prize taken before that point.
 */
using Xunit;

// Activities, sign-ins and gifts, each from where the player starts it on the world map.
public class ActivitiesTests : GameTest
{
    /// <summary>
    /// Both prefixes end in a slash, so a child's name is appended directly, as in Hub +
    /// "Btn-Part1".
    /// </summary>
    const string Map = "Base/m_Camera/Panel-WorldMapWindow/", Hub = "Base/m_Camera/Panel-HuoDong/";

    [Fact]
    public void TheActivenessChestGivesItsPrizeOnceReachedAndNotBefore()
    {
        // earned today: a normal order (10), the advance order it brings (10), the daily exchange (10)
        server.Seed["player"]["clothes"] = Newtonsoft.Json.Linq.JObject.Parse("{ '1002': 2, '2002': 1, '1001': 1, '2001': 1, '3001': 1, '4001': 1, '5001': 1, '6001': 1 }");
        // The order and exchange steps earn the 30 activeness before the hub is opened, so Prize1
        // is reachable at that level and Prize3 is not.
        string output = Play(Then(OnTheMap, "click Btn-AinShop", "wait 3", "click Btn-Refresh", "wait 1", "click m_NormalOrderList0", "wait 1",
            "click Panel-NormalOrderWindow/Btn-Accept", "wait 1", "click Panel-ItemSelectWindow/m_Element_Prefab/Btn-NumAdd",
            "click Panel-ItemSelectWindow/m_PosObj/m_Element_Prefab/Btn-NumAdd", "click CueWindow/cueObj/okBtn", "click Panel-ItemSelectWindow/m_Button_Sale", "wait 2",
            "click AinShop-Scene/m_AdvOrderNpc", "wait 1", "click Panel-AdvanceOrderWindow/Btn-Accept", "wait 1", "click Panel-ClothingList/m_PosObj/element-1",
            "wait 2", "click Panel-AinShop/Btn-Close", "wait 3",
            "click Btn-Exchange", "wait 3", "click Panel-Exchange-UI/m_Button_GetPrize", "wait 1",
            "click Panel-ItemGetWindow/Btn-OK", "click Panel-Exchange-UI/Btn-Close", "wait 3", "click " + Map + "Btn-HuoDong", "click " + Hub + "m_ButtonList1", "wait 1", "show",
            "click " + Hub + "m_WindowList1/Btn-Prize1", "click Base/m_Camera/Panel-ActivePrizeWindow/m_Button_GetPrize", "wait 1", "show",
            "click " + Hub + "m_WindowList1/Btn-Prize3", "click Base/m_Camera/Panel-ActivePrizeWindow/m_Button_GetPrize", "wait 1", "show"));
        Assert.Contains("m_Label_Progress: Active Progress30/120", output);
        // 7800 less the orders' 800 and 2000 puts the map's starting coins at 5000, the base the
        // other coin figures here are read against.
        Assert.Contains("m_MoneyLabel: 7800", After(output, "clicked " + Hub + "m_ButtonList1"));    // the orders paid 800 and 2000
        // 8300 against 7800: the first chest pays 500 coins.
        Assert.Contains("m_MoneyLabel: 8300", After(output, "clicked " + Hub + "m_WindowList1/Btn-Prize1"));
        string refused = After(output, "clicked " + Hub + "m_WindowList1/Btn-Prize3");
        Assert.Contains("m_MoneyLabel: 8300", refused);     // not reached: its button is off, nothing more given
    }

    [Fact]
    public void TheLoginPrizeIsSignedOnceADay()
    {
        // The login window is already up once the map is reached, so it is tapped without any
        // button to open it.
        string output = Play(Then(OnTheMap, "show", "click Base/m_Camera/Panel-LogInPrize/Btn-GetPrize", "wait 1", "show"));
        Assert.Contains("/Base/m_Camera/Panel-LogInPrize", output);
        // 5500 is 500 over the 5000 start.
        Assert.Contains("m_MoneyLabel: 5500", After(output, "clicked Base/m_Camera/Panel-LogInPrize"));
        // the same day again: nothing left to sign, the window stays shut
        output = Play(Then(ToStartWindow, "click Panel-StartWindow/AccountBtn", "wait 5", "click Panel-Mission/Btn-Close", "wait 1",
            "click Panel-MissionExit/Btn-OK", "wait 3", "show"));
        Assert.DoesNotContain("/Panel-LogInPrize", output);
    }

    [Fact]
    public void TheMonthlySignInGivesTodaysPrizeAndASecondTapDoesNothing()
    {
        string day1 = "click Base/m_Camera/Panel-MonthPrizeWindow/m_PosObj/m_Element_Prefab";
        // The same day is tapped twice in a row.
        string output = Play(Then(OnTheMap, "click " + Map + "Btn-MonthPrize", "wait 1", "show", day1, "wait 1", day1, "wait 1", "show"));
        Assert.Contains("m_Label_Day: 第1天", output);
        // day1 begins with "click "; Substring(5) drops "click" and keeps the space, so this reads
        // "clicked Base/...". The 6000 is 1000 over the 5000 start.
        Assert.Contains("m_MoneyLabel: 6000", After(output, "clicked" + day1.Substring(5)));
    }

    [Fact]
    public void TheDailyFreePowerIsTakenOnceADay()
    {
        string get = "click " + Hub + "m_WindowList0/Part-GetPower/m_Button_Get";
        // Part0 then Part1 reopens the page, so the second tap meets the page as rebuilt after the
        // take.
        string output = Play(Then(OnTheMap, "click " + Map + "Btn-HuoDong", "click " + Hub + "Btn-Part1", "wait 3", get, "wait 1", "show",
            "click " + Hub + "Btn-Part0", "click " + Hub + "Btn-Part1", "wait 3", get, "wait 1", "show"));
        Assert.Contains("m_PowerLabel: 60/30", After(output, "clicked" + get.Substring(5)));
        // taken today: the button is no longer there to tap
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "clicked" + get.Substring(5)));
    }

    [Fact]
    public void TheWelfarePagesGiveOnlyWhatWasPaidFor()
    {
        string part = "click " + Hub + "m_WindowList0/Part-";
        // Nothing is seeded as paid, so both gets are answered with the not-open cue, which
        // okBtnMid closes. After that, Valentine's steps run.
        string output = Play(Then(Then(OnTheMap, "click " + Map + "m_Button_FirstCharge", "wait 3", part + "FirstCharge/m_Button_Get_0", "wait 1", "show",
            "click CueWindow/cueObj/okBtnMid", "click " + Hub + "Btn-Part2", "wait 3", part + "MonthCard/m_Button_Get_0", "wait 1", "show",
            "click CueWindow/cueObj/okBtnMid"), Valentine));
        Assert.Contains("cueStr: 该功能暂未开放!", After(output, "clicked " + Hub + "m_WindowList0/Part-FirstCharge"));
        Assert.Contains("cueStr: 该功能暂未开放!", After(output, "clicked " + Hub + "m_WindowList0/Part-MonthCard"));
        // 50 is the starting gem count, unchanged because nothing was given.
        Assert.Contains("m_GemLabel: 50", After(output, "clicked " + Hub + "m_WindowList0/Part-MonthCard"));
        Assert.Contains("m_InfoLabel: SweetDay Present 1", After(output, "clicked Base/m_Camera/Panel-SweetDay-Present"));    // not paid enough
        Assert.Contains("m_GemLabel: 50", After(output, "clicked Base/m_Camera/Panel-SweetDay-Present"));
    }

    /// <summary>Valentine's first pay gift, from the map's button.</summary>
    static readonly string[] Valentine = { "wait 1", "click " + Map + "m_Button_SweetDay", "wait 1", "click Base/m_Camera/Panel-SweetDay-BG-Window/Btn-Charge",
        "wait 1", "click Base/m_Camera/Panel-SweetDay-Charge/m_ElementList0", "wait 1", "click Base/m_Camera/Panel-SweetDay-Present/m_Button_GetPrize", "wait 1", "show" };

    [Fact]
    public void PaidFirstChargeGiftsAndAMonthCardAreTakenOnce()
    {
        // rmb and cardday go into the seed before Play, so the welfare pages see them from the
        // first request.
        server.Seed["player"]["rmb"] = 1000;      // the test's own call: 10 yuan paid before (during Valentine's)
        server.Seed["player"]["cardday"] = 30;    // and a month card bought
        string part = "click " + Hub + "m_WindowList0/Part-";
        // Each Get is tapped twice, the second tap right after the first.
        string output = Play(Then(Then(OnTheMap, "click " + Map + "m_Button_FirstCharge", "wait 3", part + "FirstCharge/m_Button_Get_0", "wait 1",
            part + "FirstCharge/m_Button_Get_1", "wait 1", part + "FirstCharge/m_Button_Get_1", "click " + Hub + "Btn-Part2", "wait 3",
            part + "MonthCard/m_Button_Get_0", "wait 1", part + "MonthCard/m_Button_Get_0", "click " + Hub + "Btn-Part0", "wait 2", "show",
            "click " + Hub + "Btn-Close", "wait 1", "click " + Map + "Btn-HuoDong", "wait 1", "click " + Hub + "Btn-Part0/m_Sign_Obj",
            "click " + Map + "m_Button_FirstCharge", "click " + Hub + "Btn-Close"), Valentine));
        Assert.Contains("m_Label_Get_1: 已领取", output);
        // 150 is the 50 starting gems plus the card's 100.
        Assert.Contains("m_GemLabel: 150", output);       // the card's 100 gems, once
        Assert.DoesNotContain("clicked " + Hub + "Btn-Part0/m_Sign_Obj", output);     // both gifts taken: no red dot
        Assert.DoesNotContain("clicked " + Map + "m_Button_FirstCharge", After(output, "m_Label_Get_1"));   // nor the map's button
        // 170 is the 150 above plus Valentine's 20.
        Assert.Contains("m_GemLabel: 170", After(output, "clicked Base/m_Camera/Panel-SweetDay-Present"));    // Valentine's 20 gems for 10 yuan
    }

    [Fact]
    public void NewYearFirecrackersBuyRedPaperAndRedPaperBuysTheSuit()
    {
        const string cracker = "Base/m_Camera/Panel-NewYear-Cracker/";
        string output = Play(Then(OnTheMap, "wait 1", "click " + Map + "m_Button_NewYear", "wait 1", "click " + cracker + "m_ElementList0", "wait 2",
            "click " + cracker + "Btn-FireAll", "wait 2", "click " + cracker + "Btn-FireAll", "wait 1", "show", "click " + cracker + "Btn-Exchange", "wait 1",
            "click Base/m_Camera/Panel-NewYear-Suit/m_PosObj/element-1/m_Button_Exchange", "wait 1", "show"));
        // 50 starting gems less 5 for one cracker and 25 for a volley leaves 20.
        Assert.Contains("m_GemLabel: 20", output);        // 5 for one, 25 for all
        Assert.Contains("/Panel-PayTipWindow", output);   // a second volley for 25 with 20 left: go buy gems
        Assert.Contains("m_Label_Info_6: NewYear Cracker Info 67", output);       // red paper: 1 + 6
        Assert.Contains("m_Label_MaterialNum: NewYear Suit MaterialNum2", After(output, "clicked Base/m_Camera/Panel-NewYear-Suit"));
    }

    [Fact]
    public void TheConstellationExchangeTakesStarlight()
    {
        // Six starlight are seeded.
        server.Seed["player"]["materials"] = new Newtonsoft.Json.Linq.JObject { ["87"] = 6 };
        const string window = "Base/m_Camera/Panel-ConstellationWindow/";
        string output = Play(Then(OnTheMap, "wait 1", "click " + Map + "m_Button_Const", "wait 1", "click " + window + "m_ElementList0/m_Button_Exchange", "wait 1",
            "show", "click " + window + "m_ElementList1/m_Button_Exchange", "wait 1", "show"));
        // 1 left after the first exchange means it cost 5, which leaves too little for the second
        // exchange.
        Assert.Contains("当前拥有“星辰之光”[-][3CACA2]1[-]", After(output, "clicked " + window + "m_ElementList0"));
        Assert.Contains("m_Label_Exchange: 已兑换", output);
        Assert.Contains("m_InfoLabel: 素材不足", After(output, "clicked " + window + "m_ElementList1"));
    }

    [Fact]
    public void TheOnlineGiftIsGivenWhenItsTimeHasCome()
    {
        string get = "click " + Map + "m_Button_OnLineGift/m_Button_GetPrize";
        // Two taps; the second finds the button gone, as the single clicked line below confirms.
        string output = Play(Then(OnTheMap, "wait 2", get, "wait 2", get, "wait 1", "show"));
        Assert.Contains("m_MoneyLabel: 5500", output);
        // Accepting 08 or 09 minutes leaves room for the time the wait steps use.
        Assert.Matches("m_Label_Time: 00:0[89]:", output);     // the next gift waits ten minutes
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "clicked" + get.Substring(5)));
    }

    [Fact]
    public void TheCoinBankPaysItsLevelOnceADay()
    {
        string get = "click " + Hub + "m_WindowList0/Part-CoinBank/m_ElementList0/m_Button_GetPrize";
        string output = Play(Then(OnTheMap, "click " + Map + "Btn-HuoDong", "click " + Hub + "Btn-Part4", "wait 3", get, "wait 3", get, "wait 1", "show"));
        // 5200 is 200 over the 5000 start.
        Assert.Contains("m_MoneyLabel: 5200", output);
        Assert.Contains("m_Label_GetPrize: 已领取", output);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "clicked" + get.Substring(5)));
    }

    [Fact]
    public void TheMissionGiftGivesTodaysGarmentForTodaysMission()
    {
        // A score of 25000 on mission 1 marks it done.
        server.Seed["player"]["missions"] = new Newtonsoft.Json.Linq.JObject { ["1"] = 25000 };     // mission 1 done
        string gift = "click " + Hub + "m_WindowList0/Part-GuoGuan/m_ElementList";
        // Tomorrow's gift (list 1) is tapped before today's (list 0), so a missing line for it
        // shows it could not be tapped.
        string output = Play(Then(OnTheMap, "wait 1", "click " + Map + "m_Button_LevelPrize", "wait 3", gift + "1/m_Button_BG", gift + "0/m_Button_BG", "wait 1", "show"));
        Assert.DoesNotContain("clicked" + gift.Substring(5) + "1", output);     // tomorrow's gift: not yet
        Assert.Contains("/Panel-ItemGetWindow", After(output, "clicked" + gift.Substring(5) + "0"));
    }

    [Fact]
    public void TheOpeningStoryRunsToItsEnd()
    {
        string next = "click Base/m_Camera/Panel-Event/Btn-Next";
        // Three taps on Next, with a show after the second and after the third.
        string output = Play(Then(NewPlayer, next, "wait 3", next, "wait 3", "show", next, "wait 3", "show"));
        Assert.Contains("m_DialogBox: 好呀, 我该穿什么?", output);
        // The trailing newline matches only the window's own path line, not child paths such as
        // Panel-Event/Btn-Next, so the window itself is shut.
        Assert.DoesNotContain("/Base/m_Camera/Panel-Event\n", After(output, "clicked" + next.Substring(5)));
    }

    [Fact]
    public void TheLimitedSuitIsShownAndThePromoPagesLeadToTheMall()
    {
        string output = Play(Then(OnTheMap, "click " + Map + "Btn-HuoDong", "click " + Hub + "Btn-Part7", "wait 1", "show", "click " + Hub + "Btn-Part5", "wait 1",
            "click " + Hub + "m_WindowList0/Part-CashRecharge/Btn-ToMall", "wait 1", "show"));
        Assert.Contains("m_Label_Title: 结婚季，我们结婚吧！", output);     // the suit activity on now, its garments listed
        Assert.Contains("头饰：[-][FF7B41]珍珠发冠", output);
        string mall = After(output, "clicked " + Hub + "m_WindowList0/Part-CashRecharge");
        Assert.Contains("/Base/m_Camera/Panel-MallWindow", mall);
        // As above, the newline makes the check about the hub and map windows themselves, not
        // their children.
        Assert.DoesNotContain("/Base/m_Camera/Panel-HuoDong\n", mall);
        Assert.DoesNotContain("/Base/m_Camera/Panel-WorldMapWindow\n", mall);
    }

    [Fact]
    public void TheMapsBadgesFollowTheActivitiesAndTheRecord()
    {
        server.Seed["player"]["enlive"] = 30;
        // The date is today's in UTC in yyyy-MM-dd form, so the 30 activeness counts as earned
        // today.
        server.Seed["player"]["enlivelast"] = System.DateTime.UtcNow.ToString("yyyy-MM-dd");
        ((Newtonsoft.Json.Linq.JArray)server.Seed["answers"]["SCRetTidings"]["activities"]).Add(
            new Newtonsoft.Json.Linq.JObject { ["id"] = 10, ["end"] = 3600, ["flag"] = "8" });     // garments at 80%
        server.Seed["answers"]["SCRetLadiesInfo"]["vipinfo"]["prize"] = 1;    // a VIP prize waiting
        string dot = "click " + Map + "Btn-HuoDong/m_Sign_Obj";
        // The badge is tapped once before the chest is taken and once after; a wait follows the
        // take before the second tap.
        string output = Play(Then(OnTheMap, "wait 1", "show", dot, "click " + Map + "Btn-HuoDong", "click " + Hub + "m_ButtonList1", "wait 1",
            "click " + Hub + "m_WindowList1/Btn-Prize1", "click Base/m_Camera/Panel-ActivePrizeWindow/m_Button_GetPrize", "wait 6", dot,
            "click " + Map + "Btn-BuyGem/m_Sign_Obj"));
        Assert.Contains("m_Label_Abate: 全场8折", output);
        Assert.Matches("m_Label_Time: 剩余[67]天", output);         // the mission gift's time left
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "clicked" + dot.Substring(5)));   // a chest waiting, then none
        Assert.Contains("clicked " + Map + "Btn-BuyGem/m_Sign_Obj", output);
    }
}
