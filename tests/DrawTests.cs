/*
 * Drives the game's draw screens (the lucky roll, the magic room's gold and gem draws, the street
 * dial and a mission's eggs) and checks prices, owned prizes and the map's gem, gold and power
 * labels after closing. Where the drawn item matters, the prize list is seeded on the server as
 * JSON reward entries before Play, with Hairdo as the shared entry. ToMagicRoom, ToDial and
 * ToTheEggs are the command prefixes that reach each screen, and the failing-payment tests stop
 * where the pay tip must open.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

// The draws: the lucky roll, the egg, the street dial, the magic room.
public class DrawTests : GameTest
{
    const string Hairdo = "{ \"type\": 8, \"param\": 2052097 }";     // 公主卷发 (1002), one

    [Fact]
    public void TheLuckyRollDrawsFreeThenTenForGemsAndTheDrawnClothIsOwned()
    {
        // The roll's prize list holds only the hairdo, so the later preview can show it as already
        // owned.
        server.Seed["answers"]["SCRetLuckyRoulInit"]["prize"] = JArray.Parse("[" + Hairdo + "]");
        string output = Play(Then(OnTheMap, "click Btn-LuckyRoll", "wait 2", "show", "click m_Button_Roll_1", "wait 1", "click m_Button_Roll_10", "wait 1",
            "click Btn-Detail", "wait 1", "hold Panel-LuckyRoll_Preview/m_PosObj/m_Element_Prefab 1", "show",
            "click Panel-LuckyRollWindow/Btn-Close", "wait 3", "show"));
        Assert.Contains("m_Label_FreeNum: 免费次数：1", output);
        Assert.Contains("m_Label_Price_Now_10: 40", output);
        foreach (string cloth in new[] { "公主卷发", "星空礼服" }) Assert.Contains("m_Label_Name: " + cloth, output.Split("clicked m_Button_Roll_1")[0]);     // the showcase's two columns
        // After finds the last held, the long press on the preview element after both draws, when
        // the free count already reads 0.
        string held = After(output, "held");
        Assert.Contains("m_Label_FreeNum: 免费次数：0", held);
        Assert.Contains("m_NameLabel: 公主卷发", held);
        Assert.Contains("（当前已拥有）", held);
        Assert.Contains("m_GemLabel: 10", After(output, "clicked Panel-LuckyRollWindow/Btn-Close"));     // 50 - 40 for ten, the first free
    }

    [Fact]
    public void ARollTheGemsCannotPayOpensThePayTip()
    {
        server.Seed["answers"]["SCRetLuckyRoulInit"]["prize"] = JArray.Parse("[" + Hairdo + "]");
        // Two ten-draws: the first takes 40 of the 50 gems, and the 10 left cannot pay the second.
        string output = Play(Then(OnTheMap, "click Btn-LuckyRoll", "wait 2", "click m_Button_Roll_10", "wait 1", "click m_Button_Roll_10", "wait 1", "show"));
        // After finds the last waited, the one after the second ten-draw.
        Assert.Contains("/Panel-PayTipWindow", After(output, "waited"));
    }

    /// <summary>The activeness page's go-to for the magic room opens it on its gold draw.</summary>
    static readonly string[] ToMagicRoom = Then(OnTheMap, "click Btn-HuoDong", "wait 1", "click Panel-HuoDong/m_ButtonList1", "wait 1", "click element-5/m_Button_GoTo", "wait 2");

    [Fact]
    public void TheMagicRoomsGoldDrawsAndCrazyGoldTapsAddGold()
    {
        server.Seed["magicroom"]["mi"] = JArray.Parse("[ { \"type\": 1, \"param\": 614400 } ]");     // 300 gold
        // Two gold draws, then mode 1, whose Btn-Enter starts the crazy-gold round; the 5.2-second
        // wait comes before the three taps.
        string output = Play(Then(ToMagicRoom, "show", "click Btn-Enter", "click Btn-Play", "wait 1", "click Btn-Enter", "click Btn-Play", "wait 1", "show",
            "click m_Button_Mode_1", "wait 1", "click Btn-Enter", "wait 5.2", "click Btn-Click", "click Btn-Click", "click Btn-Click", "wait 4",
            "click Panel-GamingWindow/Btn-Close", "wait 3", "show"));
        Assert.Contains("m_Label_Free_0: 免费金币抽奖: 1/1", output);
        Assert.Contains("m_Label_Tip_0: 本次消耗200金币", After(output, "clicked Btn-Play"));      // the second paid draw's price
        Assert.Contains("m_MoneyLabel: 5560", After(output, "Btn-Close"));      // 5000 + 300 free + 300 - 100 + 3 taps * 20
    }

    [Fact]
    public void TheMagicRoomsGemDrawsStopAtThePayTipWhenTheGemsRunShort()
    {
        server.Seed["magicroom"]["ha"] = JArray.Parse("[" + Hairdo + "]");
        // Each draw is Enter then Play; the fourth round stops at Enter, where the pay tip is
        // expected.
        string output = Play(Then(ToMagicRoom, "click m_Button_Mode_2", "wait 1", "click Btn-Enter", "click Btn-Play", "wait 1", "click Btn-Enter", "click Btn-Play", "wait 1",
            "click Btn-Enter", "click Btn-Play", "wait 1", "show", "click Btn-Enter", "wait 1", "show"));
        Assert.Contains("m_Label_Tip_2: 本次消耗30宝石", After(output, "clicked Btn-Play"));      // free, 10 and 20 paid: 20 gems left
        Assert.Contains("/Panel-PayTipWindow", After(output, "clicked Btn-Enter"));
    }

    /// <summary>From the wardrobe's street button: the street, then its dial (street 1: 5 power a turn, goods 丝线 棉布 蕾丝 缎带).</summary>
    static readonly string[] ToDial = Then(OnTheMap, "click Btn-Depot", "wait 3", "click Btn-Street", "wait 2", "click Panel-Street/Btn-Enter", "wait 1");

    [Fact]
    public void TheStreetDialTurnsOnceAndTenTimesForPowerAndGivesTheStreetsGoods()
    {
        // Power and its maximum are both 60, enough for one turn and then ten.
        server.Seed["player"]["power"] = server.Seed["player"]["powermax"] = 60;
        string output = Play(Then(ToDial, "click Panel-Dial/m_Button_Roll_1", "wait 4", "show", "click Panel-Dial/m_Button_Roll_10", "wait 1",
            "click Panel-Dial/m_Button_Exit", "wait 1", "click Panel-Street/Btn-Close", "wait 1", "click Panel-DepotWindow/Btn-Close", "wait 3", "show"));
        // The dial's info label must be followed on the next line by one of the street's four
        // goods with a count of 1.
        Assert.Matches("m_InfoLabel: .*\n(丝线|棉布|蕾丝|缎带) 1 ", output);
        Assert.Contains("m_PowerLabel: 5/60", After(output, "Btn-Close"));      // 60 - 5 - 10 * 5
    }

    [Fact]
    public void TenTurnsThePowerCannotPayOpenThePowerTip()
    {
        // Nothing is seeded, so the run starts with the default power.
        string output = Play(Then(ToDial, "click Panel-Dial/m_Button_Roll_10", "wait 1", "show"));
        Assert.Contains("/Panel-PayTipWindow", After(output, "m_Button_Roll_10"));      // 30 power, ten turns take 50
    }

    /// <summary>The first mission dressed in the lady's best garment of each part (an SSS score), scored; its eggs come up.</summary>
    static readonly string[] ToTheEggs = Then(Then(OnTheMap, "click Btn-Start", "wait 1", "click Btn-Normal", "wait 3",
            "click Panel-Mission/Btn-Skip", "wait 1", "click Panel-MissionConfirm/Btn-Accept", "wait 3"),
        Enumerable.Range(0, 16).SelectMany(i => new[] { "click m_TypeButtonList" + i, "wait 0.5", "click element-0", "wait 0.5" })
            .Concat(new[] { "click m_Mission_0/Btn-Score", "wait 12", "click Panel-ItemGetWindow/Btn-OK", "wait 1", "click Panel-ItemGetWindow/Btn-OK", "wait 1",
                "click Panel-MissionScore/Btn-Next", "wait 8" }).ToArray());

    /// <summary>
    /// Gives the lady the garment part * 1000 + 2 for parts 1 to 15 (1002, 2002 … 15002), which
    /// ToTheEggs then wears through each tab's first element.
    /// </summary>
    void BestWardrobe() { server.Seed["lady"]["clothes"] = new JArray(Enumerable.Range(1, 15).Select(part => part * 1000 + 2)); }

    [Fact]
    public void AnSSSMissionsEggsOpenOneByOneForTheirCostThenAllAtOnce()
    {
        BestWardrobe();
        // Two single eggs (the free one, then a paid one), then buy-all, then back to the map
        // through the two event pages.
        string output = Play(Then(ToTheEggs, "show", "click Panel-Egg/m_EggList0", "wait 1", "click Panel-Egg/m_EggList3", "wait 1", "show",
            "click Panel-Egg/m_Button_BuyAll", "wait 1", "show", "click Panel-Egg/m_Button_Close", "click Panel-MissionScore/Btn-ToWorldMap", "wait 3",
            "click Panel-Event/Btn-Next", "wait 1", "click Panel-Event/Btn-Next", "wait 3", "show"));
        Assert.Contains("m_PriceLabel: 本次免费", output);
        Assert.Contains("m_PriceLabel: 本次消耗5宝石", After(output, "clicked Panel-Egg/m_EggList3"));     // the third draw's cost
        string all = After(output, "clicked Panel-Egg/m_Button_BuyAll");
        // Buy-all must list every prize in the default egg list: gold, gems, two materials and the
        // hairdo.
        foreach (string prize in new[] { "金币1000", "宝石10", "珍珠*3", "金线*2", "公主卷发*1" }) Assert.Contains("m_NumLabel: " + prize, all);
        Assert.Contains("m_GemLabel: 29", After(output, "/Panel-WorldMapWindow"));      // 50 - 1 - 30 for the draws, + 10 won, counted once
    }

    [Fact]
    public void AnEggTheGemsCannotPayOpensThePayTip()
    {
        BestWardrobe();
        server.Seed["player"]["gem"] = 5;      // free, then 1: 4 left for the third (5)
        server.Seed["egg"]["prizes"] = JArray.Parse("[" + string.Join(",", Enumerable.Repeat(Hairdo, 5)) + "]");      // no gems among them
        // The third egg is the first that the gems cannot pay for.
        string output = Play(Then(ToTheEggs, "click Panel-Egg/m_EggList0", "wait 1", "click Panel-Egg/m_EggList1", "wait 1", "click Panel-Egg/m_EggList2", "wait 1", "show"));
        Assert.Contains("/Panel-PayTipWindow", After(output, "clicked Panel-Egg/m_EggList2"));
    }
}
