/*
 * Tests for the wardrobe screens, driven as scripted play against the test server. Each test may
 * first seed the player's record on server.Seed, then runs a script of clicks, waits and "show"
 * dumps through Play. It then checks the labels printed after a chosen click, or checks the
 * server's own player record through Record. InTheDepot is the shared opening from the map into
 * the depot. Owns also seeds the first mission as cleared, because making garments stays shut
 * until that mission is cleared.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Xunit;

// The wardrobe: the depot, buying and trying on garments, making them, materials, the beauty salon, the background.
public class WardrobeTests : GameTest
{
    /// <summary>The player has cleared the first mission (making opens after it) and owns these materials.</summary>
    void Owns(string materials)
    {
        // Any score on mission 1 counts as cleared here, and 16000 is the score that shows as
        // grade A on the chapter map.
        server.Seed["player"]["missions"] = JObject.Parse("{ '1': 16000 }");
        // Materials are keyed by material id, with the owned count as the value, so '1': 4 means
        // four of material 1.
        server.Seed["player"]["materials"] = JObject.Parse(materials);
    }

    /// <summary>The server's record of the test's one player (what the game sent that no label shows).</summary>
    JObject Record()
    {
        // Reads the server's private players field by reflection, because the game keeps some
        // values, such as mouth, bguse and gold, that no shown label reveals.
        var players = (IDictionary)typeof(GameServer).GetField("players", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(server);
        // Single throws unless exactly one stored player has a non-empty name, so a test that
        // creates a second named player breaks every caller.
        return players.Values.Cast<object>().Select(JObject.FromObject).Single(p => (string)p["name"] != "");
    }

    /// <summary>
    /// The depot is reached from the map and gets two seconds to open before the next step.
    /// </summary>
    static readonly string[] InTheDepot = Then(OnTheMap, "click Btn-Depot", "wait 2");

    [Fact]
    public void TheDepotSellsAGarmentForGemsAndOneForGoldAndTheMapShowsWhatIsLeft()
    {
        // element-1 is the gem garment and element-0 the gold one, as TooFewGems relies on. The
        // list-2 dump lets the test check that the top stays out of the other type.
        string output = Play(Then(InTheDepot, "show", "click Btn-Part-CLOTH", "wait 1",
            "click element-1", "click m_Button_Buy", "wait 2", "show", "click Panel-ItemGetWindow/Btn-OK",
            "click element-0", "click m_Button_Buy", "wait 2", "click Panel-ItemGetWindow/Btn-OK",
            "click m_ItemType_List1", "wait 1", "show", "click m_ItemType_List2", "wait 1", "show",
            "click Panel-DepotWindow/Btn-Close", "wait 3", "show"));
        Assert.Contains("m_Label_All: 全部", output);
        Assert.Contains("俏皮刘海[-] [FF6D3B]0[-] [3D2839]件", output);
        string bought = After(output, "clicked Btn-Part-CLOTH");
        Assert.Contains("m_Name_Label: 蕾丝上衣", bought);       // the garment's detail
        Assert.Contains("m_PartNewNumList4: 1", bought);         // a new garment in the tops
        string owned = After(output, "clicked m_ItemType_List1");
        Assert.Contains("白色衬衫[-] [FF6D3B]1", owned);
        Assert.Contains("蕾丝上衣[-] [FF6D3B]1", owned);
        // Only the text up to the depot close is searched, so garments printed later on the map
        // can't fail the check.
        Assert.DoesNotContain("蕾丝上衣", After(output, "clicked m_ItemType_List2").Split("clicked Panel-DepotWindow")[0]);
        string map = After(output, "/Panel-WorldMapWindow");
        // On the default seed the map shows 5000 gold and 50 gems. So 4200 means the gold garment
        // cost 800, and 20 gems means the gem garment cost 30.
        Assert.Contains("m_MoneyLabel: 4200", map);
        Assert.Contains("m_GemLabel: 20", map);
    }

    [Fact]
    public void TheDepotsTenBagsTakeTwoPages()
    {
        // Two page-forward clicks from page 1 must still read 2/2, so paging stops at the last
        // page.
        string output = Play(Then(InTheDepot, "click Btn-Part-BAG", "wait 1", "show", "click Btn-PageAdd", "click Btn-PageAdd", "wait 1", "show",
            "click Btn-PageReduce", "wait 1", "show"));
        Assert.Contains("m_Page_Label: 1/2", After(output, "clicked Btn-Part-BAG"));
        Assert.Contains("托特包", output);
        Assert.Contains("m_Page_Label: 2/2", After(output, "clicked Btn-PageAdd"));
        Assert.Contains("m_Page_Label: 1/2", After(output, "clicked Btn-PageReduce"));
    }

    [Fact]
    public void TooFewGemsOpenThePayTipAndBuyNothing()
    {
        // Buys the gem garment, then tries again with 20 of the default 50 gems left, which is
        // less than its 30-gem price.
        string output = Play(Then(InTheDepot, "click Btn-Part-CLOTH", "wait 1",
            "click element-1", "click m_Button_Buy", "wait 2", "click Panel-ItemGetWindow/Btn-OK",
            "click element-1", "click m_Button_Buy", "wait 2", "show"));
        string last = After(output, "waited");
        Assert.Contains("/Panel-PayTipWindow", last);
        // The count stays at 1, so the refused second purchase added nothing.
        Assert.Contains("蕾丝上衣[-] [FF6D3B]1", last);
    }

    [Fact]
    public void AGarmentIsMadeFromItsRecipeAtTheRateThePlayerPaysFor()
    {
        // The first recipe shows 4/2 for material 1, so it needs two of it and one of material 2.
        Owns("{ '1': 4, '2': 2 }");
        // Five rate clicks are enough to reach 100%, and the last click brings up the message that
        // the rate is already at its top.
        string output = Play(Then(InTheDepot, "click element-0", "click m_Button_Compose", "wait 1", "show",
            "click Btn-RateAdd", "click Btn-RateAdd", "click Btn-RateAdd", "click Btn-RateAdd", "click Btn-RateAdd", "wait 1", "show",
            "click Btn-Make", "wait 4", "show", "click Panel-ItemGetWindow/Btn-OK", "click Panel-ClothingCompose/Btn-Close", "wait 1", "show",
            "click Panel-DepotWindow/Btn-Close", "wait 3", "show"));
        Assert.Contains("m_Num_Label: [3D2839]4/2[-]", output);
        string paid = After(output, "clicked Btn-RateAdd");
        Assert.Contains("[423431]100%[-]", paid);
        // Paying for 100% costs 2440 gold. From the default 5000 this leaves the 2560 that the map
        // checks at the end.
        Assert.Contains("m_MoneyLabel: 需要金币: 2440", paid);
        Assert.Contains("m_InfoLabel: 成功率已经是100%", paid);
        string made = After(output, "clicked Btn-Make");
        // After the make, material 1 drops from 4 to 2 (4/2 becomes 2/2) and material 2 from 2 to
        // 1 (1/1).
        Assert.Contains("m_Num_Label: [3D2839]2/2[-]", made);
        Assert.Contains("m_Num_Label: [3D2839]1/1[-]", made);
        Assert.Contains("/Panel-ItemGetWindow", made);
        Assert.Contains("俏皮刘海[-] [FF6D3B]1", After(output, "clicked Panel-ClothingCompose/Btn-Close"));
        Assert.Contains("m_MoneyLabel: 2560", After(output, "/Panel-WorldMapWindow"));
        // The four-second wait after Make covers the white flash, so a shorter wait would leave
        // the cover on screen.
        Assert.DoesNotContain("/Panel-WhiteCover", After(output, "/Panel-WorldMapWindow"));     // the make's white flash is over (4 s)
    }

    /// <summary>
    /// First case: enough gold but only one of material 1, so the materials message shows. Second
    /// case: the materials are there but 100 gold can't pay, so the pay tip opens.
    /// </summary>
    [Theory]
    [InlineData(5000, "{ '1': 1, '2': 2 }", "m_InfoLabel: 材料不足")]
    [InlineData(100, "{ '1': 4, '2': 2 }", "/Panel-PayTipWindow")]
    public void MakingWithTooFewMaterialsOrTooLittleGoldIsRefused(int gold, string materials, string refusal)
    {
        Owns(materials);
        server.Seed["player"]["gold"] = gold;
        string output = Play(Then(InTheDepot, "click element-0", "click m_Button_Compose", "wait 1", "click Btn-Make", "wait 4", "show"));
        string after = After(output, "clicked Btn-Make");
        Assert.Contains(refusal, after);
        // No item window after Make means neither refusal produced a garment.
        Assert.DoesNotContain("/Panel-ItemGetWindow", after);
    }

    [Fact]
    public void TheMaterialDepotShowsWhatIsOwnedAndAMaterialsInfoLeadsToItsSourceMission()
    {
        Owns("{ '1': 4, '2': 2 }");
        string output = Play(Then(InTheDepot, "click Btn-MaterialDepot", "wait 1", "show",
            "click Panel-Material-Depot/m_PosObj/element-0", "wait 1", "show", "click BtnToMission0", "wait 3", "show"));
        Assert.Contains("m_Title_Label: 材料仓库", output);
        Assert.Contains("m_NumObj: 数量: 2", output);
        string info = After(output, "clicked Panel-Material-Depot/m_PosObj/element-0");
        Assert.Contains("m_NumLabel: 拥有4个", info);
        // The material's info lists its source missions with the player's grade. Mission 1 seeded
        // at 16000 shows A, and the second source is still uncleared.
        Assert.Contains("LabMissionName0: 第一次打扮", info);
        Assert.Contains("LabMissionScore0: A", info);
        Assert.Contains("LabMissionScore1: 未通关", info);
        Assert.Contains("m_Label_MapName: 梦想小镇", After(output, "clicked BtnToMission0"));
    }

    [Fact]
    public void AMaterialsInfoLeadsToTheStreetWhoseCloseReturnsToTheMaterialDepot()
    {
        Owns("{ '1': 4 }");
        string output = Play(Then(InTheDepot, "click Btn-MaterialDepot", "wait 1", "click Panel-Material-Depot/m_PosObj/element-0", "wait 1",
            "click m_Button_ToStreet", "wait 2", "show", "click Panel-Street/Btn-Close", "wait 2", "show"));
        Assert.Contains("/Panel-Street", After(output, "clicked m_Button_ToStreet"));
        string back = After(output, "clicked Panel-Street/Btn-Close");
        Assert.Contains("m_Title_Label: 材料仓库", back);
        Assert.DoesNotContain("/Panel-Street", back);
    }

    [Theory]
    [InlineData(7, "m_Num_Label: [3D2839]1/1[-]", "m_Num_Label: [3D2839]4/2[-]")]
    [InlineData(2, "m_Num_Label: [EE3D56]0[-][3D2839]/1[-]", "m_Num_Label: [3D2839]2/2[-]")]
    public void ThreeLacesMakeAPearlForTheRecipeThatNeedsIt(int laces, string pearls, string lacesLeft)
    {
        // A pearl takes three laces. Seven laces make one pearl and leave 4 (4/2). Two laces leave
        // the compose button off: pearls stay at 0/1 and laces at 2/2.
        Owns("{ '3': " + laces + " }");
        string output = Play(Then(InTheDepot, "click element-1", "click m_Button_Compose", "wait 1",
            "click Panel-ClothingCompose/m_ElementList1", "wait 1", "show", "click ComposeBtn", "wait 2", "show"));
        Assert.Contains("m_NameLabel: 珍珠", output);
        Assert.Contains("LeftMaterialNum: 拥有" + laces + "个", output);
        // The same checks cover both cases, because clicking the switched-off button in the
        // two-lace case changes nothing.
        string after = After(output, "waited");     // a switched-off button takes no tap
        Assert.Contains(pearls, after);
        Assert.Contains(lacesLeft, after);
    }

    [Fact]
    public void TheBeautySalonKeepsTheChosenMouthWhenItCloses()
    {
        // Mouth starts at 5, so reading 0 afterwards shows that the salon's first mouth was picked
        // and saved on close.
        server.Seed["player"]["mouth"] = 5;
        string output = Play(Then(OnTheMap, "click Btn-FreeChange", "wait 3", "click Panel-ChangeClothing/Btn-Beauty", "wait 1", "click m_SelectOn1", "wait 1", "show",
            "click Panel-Beauty-UI/m_PosObj/m_Element_Prefab", "click Panel-Beauty-UI/Btn-Close", "wait 2"));
        Assert.Contains("m_Title_Label: 化妆间", output);
        Assert.Contains("m_Page_Label: 1/2", output);
        Assert.Equal(0, (int)Record()["mouth"]);
    }

    [Fact]
    public void DressingRoomBackgroundsAreBoughtForTheirPriceAndPutUpAgain()
    {
        // Buys background 0 and then background 1, puts background 0 up again, then asks for the
        // gem-priced background 2.
        string output = Play(Then(OnTheMap, "click Btn-FreeChange", "wait 3", "click Btn-GirlBG", "wait 1", "show",
            "click m_ChangeBG_Obj/m_PosObj/element-0", "wait 1", "show", "click okBtn", "wait 2",
            "click m_ChangeBG_Obj/m_PosObj/element-1", "click okBtn", "wait 2", "click m_ChangeBG_Obj/m_PosObj/element-0", "wait 2",
            "click m_ChangeBG_Obj/m_PosObj/element-2", "click okBtn", "wait 2", "show"));
        Assert.Contains("m_Label_Price: 2000(30天)", output);
        Assert.Contains("cueStr: 确定花费1000金币购买这个背景吗?", output);
        string last = After(output, "waited");
        // Background 0 cost 1000 for 7 days and background 1 cost 2000 for 30 days. 5000 minus
        // those 3000 leaves the 2000 gold checked in the record.
        Assert.Contains("m_Label_HasGet: 剩余7天", last);
        Assert.Contains("m_Label_HasGet: 剩余30天", last);
        Assert.Contains("m_Label_Price: 200(180天)", last);      // 200 gems are more than the player's 50
        Assert.Contains("/Panel-PayTipWindow", last);
        // bguse 1 matches the first background, which was put back up after the second one was
        // bought.
        Assert.Equal(1, (int)Record()["bguse"]);      // the first, put up again after the second was bought
        Assert.Equal(2000, (int)Record()["gold"]);
    }

    [Theory]
    [InlineData(0, "m_InfoLabel: VIP4及以上才可以试穿")]
    [InlineData(4, "/Base/m_Camera/Panel-TryOnWindow")]
    public void TryingOnAsksForVip4(int vip, string shown)
    {
        server.Seed["player"]["vip"] = vip;
        string output = After(Play(Then(InTheDepot, "click element-0", "click m_Button_TryOn", "wait 1", "show")), "clicked m_Button_TryOn");
        Assert.Contains(shown, output);
        // The try-on window must open exactly when vip is 4 or more, and must stay shut for every
        // lower level.
        Assert.Equal(vip >= 4, output.Contains("/Panel-TryOnWindow"));
    }

    [Fact]
    public void TheGarmentPickerOpenedForConsigningHandsThePickToTheConsignment()
    {
        // Two of garment 1001 are seeded, so the picker shows a count of 2.
        server.Seed["player"]["vip"] = 2;       // consigning is a VIP 2 privilege
        server.Seed["player"]["clothes"] = JObject.Parse("{ '1001': 2 }");
        string output = Play(Then(OnTheMap, "click Btn-AinShop", "wait 3", "click Btn-Check", "wait 2", "click Panel-CheckWindow/m_ElementList0", "wait 1",
            "show", "click Panel-ClothingList/m_PosObj/element-0", "wait 1", "show"));
        Assert.Contains("m_NumObj: 数量: 2", output);
        string picked = After(output, "clicked Panel-ClothingList/m_PosObj/element-0");
        // Picking a garment in the list opened for consigning goes straight to the consignment
        // confirm.
        Assert.Contains("/Panel-CheckConfirm", picked);
        Assert.Contains("m_Label_Tip: 确定寄售这件服饰吗?", picked);
    }

    [Fact]
    public void TheDressingRoomsDepotButtonOpensTheDepotWhoseCloseReturnsThere()
    {
        string output = Play(Then(OnTheMap, "click Btn-FreeChange", "wait 3", "click Panel-ChangeClothing/Btn-Depot", "wait 1", "show",
            "click Panel-DepotWindow/Btn-Close", "wait 3", "show"));
        Assert.Contains("m_Label_All: 全部", After(output, "clicked Panel-ChangeClothing/Btn-Depot"));
        string back = After(output, "clicked Panel-DepotWindow/Btn-Close");
        // The depot close returns to the dressing room it was opened from, not to the map.
        Assert.Contains("/Panel-ChangeClothing", back);
        Assert.DoesNotContain("/Panel-DepotWindow", back);
    }

    [Fact]
    public void TheMapsAttireMagicButtonOpensTheMagicWindowAndItsExitClosesIt()
    {
        string output = Play(Then(OnTheMap, "click Btn-AttireMagic", "wait 1", "show", "click m_Exit_Button", "wait 1", "show"));
        Assert.Contains("m_Label_Tip: 点击选择服饰", After(output, "clicked Btn-AttireMagic"));
        Assert.DoesNotContain("/Panel-AttireMagic", After(output, "clicked m_Exit_Button"));
    }
}
