using Newtonsoft.Json.Linq;
using Xunit;

// The daily suit exchange, the codes, friends, messages, achievements and prizes, from the world map.
public class ExchangeTests : GameTest
{
    static readonly string[] ToExchange = Then(OnTheMap, "click Btn-Exchange", "wait 3");

    /// <summary>
    /// Replaces the player's whole clothes object, setting each id to 1. A repeated id becomes a
    /// single key, and no ids leave the depot empty.
    /// </summary>
    void Owns(params int[] clothes)
    {
        var owned = new JObject();
        foreach (int c in clothes) owned[c.ToString()] = 1;
        server.Seed["player"]["clothes"] = owned;
    }

    [Fact]
    public void TheDailySuitIsExchangedForTheSixGarmentsOnceADay()
    {
        // The six garments the daily exchange asks for, one each in parts 1 to 6.
        Owns(1001, 2001, 3001, 4001, 5001, 6001);
        string output = Play(Then(ToExchange, "show", "click Panel-Exchange-UI/m_Button_GetPrize", "wait 1", "show",
            "click Panel-ItemGetWindow/Btn-OK", "wait 1", "show", "click Panel-Exchange-UI/m_Button_GetPrize", "wait 1", "show"));
        Assert.Contains("m_NameLabel: 星空礼服", output);     // the suit, in the detail
        // Taken from the first claim and cut at the item window's OK, so only the first claim's
        // prize window is checked. After would take the second claim.
        string claimed = output.Substring(output.IndexOf("clicked Panel-Exchange-UI/m_Button_GetPrize"));
        Assert.Contains("星星 5", claimed.Substring(0, claimed.IndexOf("clicked Panel-ItemGetWindow")));
        Assert.Contains("星空礼服", After(output, "clicked Panel-ItemGetWindow/Btn-OK"));
        // After gives the last claim, the second one on the same day.
        Assert.Contains("m_Label_Info: Exchange 1", After(output, "clicked Panel-Exchange-UI/m_Button_GetPrize"));   // the already-done tip
        // the garments left the depot: at the next login the exchange can't be claimed
        Assert.DoesNotContain("[m_Button_GetPrize]", After(Play(Then(ToStartWindow, "click Panel-StartWindow/AccountBtn", "wait 5",
            "click Panel-Mission/Btn-Close", "wait 1", "click Panel-MissionExit/Btn-OK", "wait 3", "click Btn-Exchange", "wait 3", "show")), "/Panel-Exchange-UI"));
    }

    [Fact]
    public void WithoutTheGarmentsTheClaimIsOffAndTryingOnNeedsVipFour()
    {
        // Nothing is owned, so the claim click must open nothing the asserts below would see.
        string output = Play(Then(ToExchange, "show", "click Panel-Exchange-UI/m_Button_GetPrize", "click Panel-ExchangeDetail/m_Prize_List0", "wait 1", "show"));
        Assert.Contains("m_NameList0: 俏皮刘海", output);
        Assert.DoesNotContain("[m_Button_GetPrize]", output);
        Assert.Contains("m_InfoLabel: VIP4及以上才可以试穿", After(output, "clicked Panel-ExchangeDetail/m_Prize_List0"));
        Assert.DoesNotContain("/Panel-TryOnWindow", output);
    }

    [Fact]
    public void AVipFourPlayerTriesTheSuitOn()
    {
        // VIP 4 is the lowest level the tip allows.
        server.Seed["player"]["vip"] = 4;
        string output = Play(Then(ToExchange, "click Panel-ExchangeDetail/m_Prize_List0", "wait 1", "show", "wait 4", "show"));
        Assert.Contains("/Panel-TryOnWindow", After(output, "clicked Panel-ExchangeDetail/m_Prize_List0"));
        Assert.DoesNotContain("/Panel-TryOnWindow", After(output, "waited"));      // it closes itself 4 s later
    }

    [Fact]
    public void TheFriendListOpensAndCloses()
    {
        string output = Play(Then(OnTheMap, "click Btn-Friend", "wait 1", "show", "click Panel-FriendWindow/Btn-Close", "wait 1", "show"));
        Assert.Contains("/Panel-FriendWindow", output);
        Assert.DoesNotContain("/Panel-FriendWindow", After(output, "clicked Panel-FriendWindow/Btn-Close"));
    }

    [Fact]
    public void TheMessageCentreShowsTheServersTidingsNewestFirst()
    {
        string output = After(Play(Then(OnTheMap, "click Btn-MessageCenter", "wait 1", "show")), "/Panel-MessageCenter");
        Assert.Contains("m_Info_Label: 安琪Message 6300Message 7公主卷发", output);
        // The entry stamped 10:30 has to come before the welcome message for the list to be newest
        // first.
        Assert.True(output.IndexOf("10:30") < output.IndexOf("m_Info_Label: 欢迎来到服装小店!"));
    }

    [Fact]
    public void ThePrizeCentreTabGivesEachPrizeOnce()
    {
        // The same path is used for both takes. The first row is taken, and the list is then
        // checked to hold no take button.
        const string Take = "click m_PosObj/m_Element_Prefab/Btn-GetPrize";
        string output = Play(Then(OnTheMap, "click Btn-HuoDong", "wait 1", "click m_ButtonList3", "wait 1", "show",
            Take, "wait 1", "show", "click Panel-ItemGetWindow/Btn-OK", Take, "wait 1", "click Panel-ItemGetWindow/Btn-OK", "wait 1", "click Panel-ItemGetWindow/Btn-OK", "wait 1", "show"));
        Assert.Contains("m_Info_Label: 开服礼包,", output);
        Assert.Contains("公主卷发 1", output);
        string taken = After(output, "/Base/m_Camera/Panel-WorldMapWindow");
        // Starting from 5000 gold and 50 gems, the prizes together give 1000 gold and 10 gems.
        Assert.Contains("m_MoneyLabel: 6000", taken);
        Assert.Contains("m_GemLabel: 60", taken);
        Assert.DoesNotContain("m_Element_Prefab/Btn-GetPrize", taken);
    }

    [Fact]
    public void BuyingTwoHairstylesCompletesAnAchievementWhosePrizeIsTakenOnce()
    {
        // Element-3 is claimed once before the purchases and once after them; only the second
        // claim may pay.
        string output = Play(Then(OnTheMap, "click Btn-Achieve", "wait 2", "show", "click element-3/m_Button_GetPrize", "click Panel-Achievement/Btn-Close", "wait 3",
            "click Btn-Depot", "wait 2", "click element-0", "click m_Button_Buy", "wait 2", "click Panel-ItemGetWindow/Btn-OK",
            "click element-1", "click m_Button_Buy", "wait 2", "click Panel-ItemGetWindow/Btn-OK", "click Panel-DepotWindow/Btn-Close", "wait 3", "show",
            "click Btn-Achieve", "wait 2", "show", "click element-3/m_Button_GetPrize", "wait 1", "show",
            "click Panel-ItemGetWindow/Btn-OK", "click Panel-Achievement/Btn-Close", "wait 3", "show"));
        // Everything up to the first time the achievement panel closes, before anything is bought.
        string before = output.Substring(0, output.IndexOf("clicked Panel-Achievement/Btn-Close"));
        Assert.Contains("m_Label_Info: 拥有2件发型", before);
        Assert.DoesNotContain("m_Label_Progress: 2/2", before);
        // The early claim finds no button to click.
        Assert.Contains("no such object", before);      // nothing to take yet
        // From the depot's close onward, after both hairstyles were bought.
        string bought = output.Substring(output.IndexOf("clicked Panel-DepotWindow/Btn-Close"));
        Assert.Contains("m_Sign_Obj (red-dot)", bought);
        Assert.Contains("/Panel-AchieveCompassWindow", bought);
        Assert.Contains("m_Label_Progress: 2/2", bought);
        // The last claim's prize window.
        Assert.Contains("20 宝石", After(output, "clicked element-3/m_Button_GetPrize"));
        string map = After(output, "/Base/m_Camera/Panel-WorldMapWindow");
        Assert.Contains("m_GemLabel: 40", map);     // 50 - 30 for the gem hairstyle + 20
        Assert.DoesNotContain("red-dot", map);
    }

    [Fact]
    public void ACollectedSuitsHonourIsTakenFromTheSuitAchievements()
    {
        // Only the first suit's three garments, so its progress reads 3/3.
        Owns(1001, 2001, 3001);
        // The uncollected suit's claim, element-1, is clicked first and must give nothing; then
        // the collected one is clicked.
        string output = Play(Then(OnTheMap, "click Btn-Achieve", "wait 2", "click Btn-SuitAchieve", "wait 1", "click Btn-Type0", "wait 2",
            "click element-0/Btn-Detail", "wait 1", "click element-1/Btn-GetPrize", "click element-0/Btn-GetPrize", "wait 1", "show"));
        Assert.Contains("m_Label_Progress: 3/3", output);
        Assert.Contains("m_NameLabel: 牛仔短裤", output);     // the suit's detail
        Assert.Contains("1000 金币", After(output, "clicked element-0/Btn-GetPrize"));
        Assert.DoesNotContain("20 宝石", output);            // the uncollected suit gives nothing
    }

    [Fact]
    public void TheContestsShowTheirPrizeTipsFromTheTables()
    {
        string output = Play(Then(OnTheMap, "click Btn-MatchEntry/Btn-Match", "wait 2", "click Btn-Display", "wait 1", "show",
            "click Panel-PrizeTip-Display/Btn-Close", "wait 2", "click Panel-Attire-Display/Btn-Close", "wait 3", "click Btn-Theme", "wait 1", "show",
            "click Panel-PrizeTip-Theme/Btn-Close", "wait 2", "show"));
        Assert.Contains("m_Label_Info_0: 第一名奖励 50 宝石", output);
        Assert.Contains("m_Label_Info_1: 完成第三关奖励 1000 金币", output);     // the first theme's prizes (table competition)
        Assert.DoesNotContain("/Panel-PrizeTip-Theme", After(output, "clicked Panel-PrizeTip-Theme/Btn-Close"));
    }

    [Fact]
    public void TheDuelsPrizeTipOpensWithTheDuelFromTheActivenessPage()
    {
        string output = Play(Then(OnTheMap, "click Btn-HuoDong", "wait 1", "click m_ButtonList1", "wait 1", "click element-6/m_Button_GoTo", "wait 2", "show",
            "click Panel-PrizeTip-1v1/Btn-Close", "wait 2", "show"));
        Assert.Contains("/Panel-PrizeTip-1v1", After(output, "clicked element-6/m_Button_GoTo"));
        Assert.Contains("/Panel-1v1-Entry", After(output, "clicked Panel-PrizeTip-1v1/Btn-Close"));
        Assert.DoesNotContain("/Panel-PrizeTip-1v1", After(output, "clicked Panel-PrizeTip-1v1/Btn-Close"));
    }

    [Fact]
    public void AnExchangeCodeGivesItsPrizesOnceAndAnEmptyOrUnknownCodeIsRefused()
    {
        // Entry takes the code to type appended at its end.
        const string Entry = "type Panel-ExchangeCodeWindow/m_Label_Entry ", Use = "click Panel-ExchangeCodeWindow/Btn-GetPrize";
        // The first use is made with the entry still empty.
        string output = Play(Then(OnTheMap, "click Btn-ExchangeCode", "wait 1", Use, "wait 1", "show", "click Panel-ConfirmWindow/Btn-OK", "wait 1",
            Entry + "ABC123", Use, "wait 1", "show", "click Panel-ConfirmWindow/Btn-OK", "wait 1",
            Entry + "XINCHUN2026", Use, "wait 1", "show", "click Panel-ItemGetWindow/Btn-OK", "wait 1", "click Panel-ItemGetWindow/Btn-OK", "wait 1",
            Use, "wait 1", "show"));
        Assert.Contains("m_InfoLabel: ExchangeCode 1", output);       // the window's own check of an empty code
        Assert.Contains("m_InfoLabel: 此兑换码无效", output);
        // That is 5000 + 2000 gold and 50 + 20 gems from the one valid code.
        Assert.Contains("m_MoneyLabel: 7000", output);
        Assert.Contains("m_GemLabel: 70", output);
        // After the last typed code, which is the second use of XINCHUN2026.
        Assert.Contains("m_InfoLabel: 这个兑换码只能用一次哦～", After(output, "typed"));
    }

    [Fact]
    public void AnotherPlayersInviteCodeGivesGemsOnceAndOnesOwnOrAnUnknownCodeIsRefused()
    {
        const string Entry = "type Part-InviteCode/m_Label_Code_Entry ", Use = "click Part-InviteCode/Btn-GetPrize";
        // In order: an empty entry, her own code, an unknown code, another player's code, then
        // that same code again.
        string output = Play(Then(OnTheMap, "click Btn-HuoDong", "wait 1", "click Btn-Part8", "wait 1", Use, "wait 1", "show", "click Panel-NewbieTipWindow/Btn-Close",
            Entry + "YQ1000", Use, "wait 1", "show", "click Panel-ConfirmWindow/Btn-OK", Entry + "YQ9999", Use, "wait 1", "show", "click Panel-ConfirmWindow/Btn-OK",
            Entry + "YQ0002", Use, "wait 1", "show", "click Panel-ItemGetWindow/Btn-OK", Use, "wait 1", "show", "click Part-InviteCode/Btn-Close", "wait 1", "show"));
        Assert.Contains("m_Label_AinCode: InviteCode AinCodeYQ1000", output);     // her own code
        Assert.Contains("m_Label_Info: InviteCode 4", output);                     // the window's own check of an empty code
        Assert.Contains("不能使用自己的邀请码", output);
        Assert.Contains("m_InfoLabel: InviteCode 5", output);                      // an unknown code
        // That is 50 + 20 gems, given only once.
        Assert.Contains("m_GemLabel: 70", output);
        Assert.Contains("不能重复使用邀请码", output);
        Assert.DoesNotContain("Part-InviteCode/Btn-GetPrize", After(output, "clicked Part-InviteCode/Btn-Close"));     // back to the first page
    }

    [Fact]
    public void AMissionScoreMovesTheMissionsAchievementOn()
    {
        string output = Play(Then(OnTheMap, "click Btn-Start", "wait 1", "click Btn-Normal", "wait 3", "click Panel-Mission/Btn-Skip", "wait 1",
            "click Panel-MissionConfirm/Btn-Accept", "wait 3", "click m_Mission_0/Btn-Score", "wait 12", "click Btn-ToWorldMap", "wait 3", "click Btn-Achieve", "wait 2", "show"));
        // Carriage returns are removed so the \n in the expected text matches whatever line
        // endings the game prints.
        Assert.Contains("m_Label_Name: 初出茅庐\n  m_Label_Info: 完成3个任务\n  m_Label_Progress: 1/3", After(output, "/Panel-Achievement").Replace("\r", ""));
    }
}
