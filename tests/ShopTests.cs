/*
 * Plays scripted sessions in the player's shop and on the street and checks the UI dumps after
 * chosen clicks. Before a session, Seed sets the server's starting depot, VIP level, gems, power,
 * sales and advance order, so each test starts from a known state. OwnsGarments,
 * ServeTheAdvanceOrder and FillAMissionOrder wrap the shared setups: a depot of known garments, an
 * advance order served from a chosen picker slot, and a mission order given the picker's first
 * garment. The tests cover the order board with its refresh and cooldown, advance and mission
 * orders, quick buys, the street and its power cost, other players' shops, the daily sale target,
 * floor refits and consigning.
 */
using Newtonsoft.Json.Linq;
using Xunit;

// The player's shop, from the world map's shop button: the order board, orders, counters, other players' shops, the street.
public class ShopTests : GameTest
{
    /// <summary>
    /// Opens the shop from the map's shop button, waiting three seconds for it to load before any
    /// click inside it.
    /// </summary>
    static readonly string[] InTheShop = Then(OnTheMap, "click Btn-AinShop", "wait 3");

    /// <summary>The player's depot at login: two 2-star hair pieces, one 2-star top, one 5-star hair piece.</summary>
    void OwnsGarments() { server.Seed["player"]["clothes"] = JObject.Parse("{ '1002': 2, '2002': 1, '1001': 1 }"); }

    [Fact]
    public void TheShopOpensWithItsOrderBoard()
    {
        string shop = After(Play(Then(InTheShop, "show")), "/Base/m_Camera/Panel-AinShop");
        Assert.Contains("m_Label_Require: 1/2", shop);     // a new lady owns one 2-star garment
        Assert.Contains("剩余订单次数：10", shop);
    }

    [Fact]
    public void TheBoardIsRefreshedAnOrderFilledAndItsCooldownSkipped()
    {
        OwnsGarments();
        // The refresh spends 10 gems; the first board order is accepted, garments are added in the
        // item picker and confirmed through the prompt's OK, then sold; the order's cooldown is
        // then cleared for gems through a second OK.
        string output = Play(Then(InTheShop, "click Btn-Refresh", "wait 1", "click m_NormalOrderList0", "wait 1",
            "click Panel-NormalOrderWindow/Btn-Accept", "wait 1", "click Panel-ItemSelectWindow/m_Element_Prefab/Btn-NumAdd",
            "click Panel-ItemSelectWindow/m_PosObj/m_Element_Prefab/Btn-NumAdd", "click CueWindow/cueObj/okBtn",
            "click Panel-ItemSelectWindow/m_Button_Sale", "wait 2", "show",
            "click m_NormalOrderList0/Btn-ClearCD", "click CueWindow/cueObj/okBtn", "wait 1", "show"));
        string sold = After(output, "clicked Panel-ItemSelectWindow/m_Button_Sale");
        Assert.Contains("m_MoneyLabel: 5800", sold);     // two 2-star garments sold at 400
        Assert.Contains("m_GemLabel: 40", sold);         // the refresh cost 10
        Assert.Contains("剩余订单次数：9", sold);
        // Two seconds after the sale the cooldown reads 09:5x, just under ten minutes.
        Assert.Contains("m_Label_CountDown: 09:5", sold);
        string cleared = After(output, "clicked CueWindow/cueObj/okBtn");
        // Clearing the cooldown costs 5 gems, 40 to 35, and removes the countdown from the order.
        Assert.Contains("m_GemLabel: 35", cleared);
        Assert.DoesNotContain("m_Label_CountDown", cleared);
        Assert.Contains("m_Label_Require: 2/2", cleared);   // two 2-star garments left in the depot
    }

    [Fact]
    public void AnOrderNeedsEnoughGarmentsOfItsLevel()
    {
        // Without the seeded depot a new lady owns one 2-star garment of the two needed, so
        // accepting shows the shortage warning and the picker never opens.
        string output = Play(Then(InTheShop, "click m_NormalOrderList0", "wait 1", "click Panel-NormalOrderWindow/Btn-Accept", "wait 1", "show"));
        Assert.Contains("不足以完成此项订单", output);
        Assert.DoesNotContain("/Panel-ItemSelectWindow", output);
    }

    /// <summary>The advance order's customer is given the depot's garment of that place in the picker.</summary>
    string ServeTheAdvanceOrder(string element)
    {
        OwnsGarments();
        // Seeding superorder puts the advance-order customer in the shop; the picker slot named by
        // element is chosen and confirmed through the prompt.
        server.Seed["player"]["superorder"] = 101;
        return Play(Then(InTheShop, "click AinShop-Scene/m_AdvOrderNpc", "wait 1", "show", "click Panel-AdvanceOrderWindow/Btn-Accept", "wait 1",
            "click Panel-ClothingList/m_PosObj/" + element, "click CueWindow/cueObj/okBtn", "wait 2", "show"));
    }

    [Fact]
    public void TheAdvanceOrdersCustomerGetsTheGarmentSheWantsAndPays()
    {
        // element-1 is the garment she wants: money rises from the starting 5000 to 7000 and she
        // leaves the shop.
        string output = ServeTheAdvanceOrder("element-1");
        Assert.Contains("m_Label_Content: 一位贵妇想用高价收一件发型", output);
        string paid = After(output, "m_PosObj/element-1");
        Assert.Contains("m_Label_Content: 她很满意", paid);
        Assert.Contains("m_MoneyLabel: 7000", paid);
        Assert.DoesNotContain("[m_AdvOrderNpc]", paid);
    }

    [Fact]
    public void AWrongGarmentEarnsNothingFromTheAdvanceOrder()
    {
        string output = ServeTheAdvanceOrder("element-0");
        Assert.Contains("m_Label_Content: 她拿走了衣服, 没有付钱", output);
        // The wrong garment is taken, but money stays at the starting 5000.
        Assert.Contains("m_MoneyLabel: 5000", After(output, "m_PosObj/element-0"));
    }

    [Fact]
    public void ARejectedAdvanceOrderLeaves()
    {
        server.Seed["player"]["superorder"] = 101;
        // The customer is in the first dump and gone from the one after the rejection.
        string output = Play(Then(InTheShop, "show", "click AinShop-Scene/m_AdvOrderNpc", "wait 1", "click Panel-AdvanceOrderWindow/Btn-Reject", "wait 1", "show"));
        Assert.Contains("[m_AdvOrderNpc]", output);
        Assert.DoesNotContain("[m_AdvOrderNpc]", After(output, "clicked Panel-AdvanceOrderWindow/Btn-Reject"));
    }

    [Fact]
    public void QuickBuyTurnsGemsIntoPowerAndGold()
    {
        // From the starting 50 gems, one power pack and the first gold pack leave 30; power may go
        // past its cap of 30, shown as 40/30.
        string output = Play(Then(OnTheMap, "click Btn-BuyPower", "wait 1", "click m_Element_Power0", "wait 1",
            "click Btn-BuyGold", "wait 1", "click m_Element_Gold0", "wait 1", "show", "click m_Element_Gold2", "wait 1", "show"));
        string bought = After(output, "clicked m_Element_Gold0");
        Assert.Contains("m_PowerLabel: 40/30", bought);
        Assert.Contains("m_MoneyLabel: 10000", bought);
        Assert.Contains("m_GemLabel: 30", bought);
        // 50000 gold for 100 gems: too few, the gem packs are shown instead
        Assert.Contains("m_InfoLabel: 宝石+", After(output, "clicked m_Element_Gold2"));
    }

    [Fact]
    public void TooFewGemsForARefreshLeadToTheGemPacksWhichStayUnpaid()
    {
        // With 5 gems the 10-gem refresh is refused with the pay tip, whose OK leads to the gem
        // packs; picking one leaves the gems at 5.
        server.Seed["player"]["gem"] = 5;
        string output = Play(Then(InTheShop, "click Btn-Refresh", "wait 1", "show", "click Panel-PayTipWindow/Btn-OK", "wait 1",
            "click m_Element_Gem0", "wait 2", "show"));
        Assert.Contains("/Panel-PayTipWindow", output);
        string packs = After(output, "clicked m_Element_Gem0");
        Assert.Contains("m_InfoLabel: 宝石+", packs);
        // The regex requires the line to end right after the 5, so labels such as 50 or 55 do not
        // match.
        Assert.Matches("m_GemLabel: 5\\r?\\n", packs);
    }

    /// <summary>A mission order of the order window is given the picker's first garment (the 5-star hair piece).</summary>
    string FillAMissionOrder(int order, params string[] then)
    {
        // The steps in then run after the shared ones, so callers add their own clicks before the
        // output is returned.
        OwnsGarments();
        return Play(Then(Then(InTheShop, "click Btn-Order", "wait 1", "click Panel-OrderWindow/m_ElementList" + order, "wait 1",
            "click Panel-OrderDetail/Btn-ClothingList", "wait 1", "click Panel-ClothingList/m_PosObj/element-0", "click CueWindow/cueObj/okBtn",
            "click Panel-OrderConfirm/Btn-OK", "wait 1", "show"), then));
    }

    [Fact]
    public void AMissionOrderIsFilledWithAGarmentOfItsLevel()
    {
        // Order 0 takes the 5-star hair piece and succeeds, raising money to 6500; reopening the
        // order window then lists no normal order and one special order.
        string output = FillAMissionOrder(0, "click Panel-OrderResult/Btn-Close", "wait 1", "click Panel-OrderWindow/Btn-Close", "wait 1", "show",
            "click Btn-Order", "wait 1", "show");
        Assert.Contains("m_NameObj: 顾客非常满意", output);
        Assert.Contains("m_MoneyLabel: 6500", After(output, "clicked Panel-OrderWindow/Btn-Close"));
        string left = After(output, "clicked Btn-Order");
        Assert.DoesNotContain("普通订单", left);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(left, "特殊订单"));
    }

    [Fact]
    public void AMissionOrderFailsWithAGarmentOfAnotherLevel()
    {
        // Order 1 is of another level, so the same 5-star piece fails it and no item window
        // follows.
        string output = FillAMissionOrder(1);
        Assert.Contains("m_NameObj: 订单失败了", output);
        Assert.DoesNotContain("/Panel-ItemGetWindow", output);
    }

    [Fact]
    public void AMissionOrdersGarmentPickerClosesBackToTheOrder()
    {
        // Closing the picker without choosing goes back to the order's detail, still showing what
        // the customer asked for.
        string output = Play(Then(InTheShop, "click Btn-Order", "wait 1", "click Panel-OrderWindow/m_ElementList0", "wait 1",
            "click Panel-OrderDetail/Btn-ClothingList", "wait 1", "click Panel-ClothingList/Btn-Close", "wait 1", "show"));
        string back = After(output, "clicked Panel-ClothingList/Btn-Close");
        Assert.Contains("m_NameObj: 顾客想要一套休闲装", back);
        Assert.DoesNotContain("/Panel-ClothingList", back);
    }

    /// <summary>
    /// Reaches the street through the depot window's street button, waiting two seconds for it to
    /// open.
    /// </summary>
    static readonly string[] OnTheStreet = Then(OnTheMap, "click Btn-Depot", "wait 3", "click Panel-DepotWindow/Btn-Street", "wait 2");

    [Fact]
    public void TheStreetShowsItsStreetsTheirMaterialsAndLeadsToTheDial()
    {
        // LookOver lists a street's materials in a detail window; after closing it, Enter with
        // enough power opens the dial.
        string output = Play(Then(OnTheStreet, "show", "click Panel-Street/Btn-LookOver", "wait 1", "show",
            "click Panel-StreetDetail/Btn-Close", "wait 1", "click Panel-Street/Btn-Enter", "wait 2", "show"));
        Assert.Contains("m_NameObj: 都市商业街: 出售高级材料", output);
        Assert.Contains("m_NumObj: 体力消耗：5", output);
        Assert.Contains("m_NameLabel: 缎带", After(output, "clicked Panel-Street/Btn-LookOver"));
        Assert.Contains("/Panel-Dial", After(output, "clicked Panel-Street/Btn-Enter"));
    }

    [Fact]
    public void TooLittlePowerKeepsThePlayerOffTheStreet()
    {
        // Power 3 is below the street's cost of 5, so the pay tip shows instead of the dial.
        server.Seed["player"]["power"] = 3;
        string output = After(Play(Then(OnTheStreet, "click Panel-Street/Btn-Enter", "wait 1", "show")), "clicked Panel-Street/Btn-Enter");
        Assert.Contains("/Panel-PayTipWindow", output);
        Assert.DoesNotContain("/Panel-Dial", output);
    }

    [Fact]
    public void AVipBuysFromAnotherPlayersCounterAndChallengesHer()
    {
        server.Seed["player"]["vip"] = 1;
        // At VIP 1 the player first sets a challenge attire from tabs 7 and 1 and scores it, then
        // visits a stranger's shop, buys the first counter item and fails on the second, and
        // challenges the shop's owner.
        string output = Play(Then(InTheShop, "click Panel-AinShop/Btn-PKAttire", "wait 3", "click m_TypeButtonList7", "wait 1", "click element-0",
            "click m_TypeButtonList1", "wait 1", "click element-0", "click m_PK_0/Btn-Score", "wait 2", "click Panel-ChangeClothing/Btn-Close", "wait 1",
            "click Panel-ChangeExit/Btn-OK", "wait 3", "click Btn-Stranger", "wait 2", "click Panel-OtherPlayerShop/Btn-Counter", "wait 1",
            "click Panel-OtherPlayerCounter/m_ElementList0/Btn-Buy", "wait 1", "click Panel-OtherPlayerCounter/m_ElementList1/Btn-Buy", "wait 1", "show",
            "click Panel-OtherPlayerShop/Btn-PK", "wait 12", "show", "click Panel-PK-UI/Btn-Close", "click Panel-OtherPlayerShop/Btn-Close", "wait 1", "show"));
        string counter = After(output, "clicked Panel-OtherPlayerCounter/m_ElementList1/Btn-Buy");
        Assert.Contains("m_Price_Obj: 0宝石价格", counter);       // the 30-gem garment was bought
        Assert.Contains("/Panel-PayTipWindow", counter);           // 450 gems: too few
        Assert.Contains("m_Label_Name: 安琪", After(output, "clicked Panel-OtherPlayerShop/Btn-PK"));
        Assert.Contains("星星 3 个", output);                      // her dress and hair (1 and 2 stars: 6000) won against 4000: three stars
        // Gems end at 20: the starting 50 less the 30-gem garment.
        Assert.Contains("m_GemLabel: 20", After(output, "clicked Panel-OtherPlayerShop/Btn-Close"));
    }

    [Fact]
    public void WithoutVipOrAChallengeAttireThePlayerOnlyLooksAndMovesOn()
    {
        // Without VIP and without a set attire, the counter and the challenge each show a refusal
        // in a confirm window; Next moves on to another player's shop.
        string output = Play(Then(InTheShop, "click Btn-Stranger", "wait 2", "show", "click Panel-OtherPlayerShop/Btn-Counter", "wait 1", "show",
            "click Panel-ConfirmWindow/Btn-OK", "click Panel-OtherPlayerShop/Btn-PK", "wait 2", "show", "click Panel-ConfirmWindow/Btn-OK",
            "wait 4", "click Panel-OtherPlayerShop/Btn-Next", "wait 2", "show"));
        Assert.Contains("m_Name_Label: 安琪的店铺", output);
        Assert.Contains("VIP1及以上才能购买其他玩家的商品", After(output, "clicked Panel-OtherPlayerShop/Btn-Counter"));
        Assert.Contains("挑战前必须先设置自己的装扮", After(output, "clicked Panel-OtherPlayerShop/Btn-PK"));
        Assert.Contains("m_Name_Label: 莉莉的店铺", After(output, "clicked Panel-OtherPlayerShop/Btn-Next"));
    }

    [Fact]
    public void TheDailySaleTargetsPrizeIsClaimedOnceTheCounterSoldItsGarments()
    {
        // With these seeded sales the prize can be claimed, and gems go from 50 to 70.
        server.Seed["player"]["sold"] = new JArray(1, 1, 2);
        string output = Play(Then(InTheShop, "click Btn-SaleTarget", "wait 1", "click Panel-SaleTarget/m_PrizeButton", "wait 1", "show"));
        string claimed = After(output, "clicked Panel-SaleTarget/m_PrizeButton");
        Assert.Contains("m_GemLabel: 70", claimed);
        Assert.Contains("m_Text_Label: 今日奖励已领取", claimed);
        Assert.Contains("m_NameList1: 蕾丝上衣", claimed);
        Assert.Contains("m_NumList2: 1/1", claimed);
    }

    [Fact]
    public void TheShopsFloorIsRefitForItsTablePriceAndADearerOneNeedsMoreGold()
    {
        // Refitting to the first offered floor costs all the money, 5000 to 0; choosing the second
        // offer afterwards shows the pay tip, since its price is above what is left.
        string output = Play(Then(InTheShop, "click Btn-Refit", "wait 1", "click Panel-ShopRefit/m_PosObj/element-0", "wait 1", "show",
            "click Panel-ShopRefitConfirm/Btn-OK", "wait 2", "show", "click Btn-Refit", "wait 1", "click Panel-ShopRefit/m_PosObj/element-1", "wait 1", "show"));
        Assert.Contains("更换地板：大理石地板", output);
        Assert.Contains("m_MoneyLabel: 0", After(output, "clicked Panel-ShopRefitConfirm/Btn-OK"));
        string dearer = After(output, "clicked Panel-ShopRefit/m_PosObj/element-1");
        Assert.Contains("m_InfoLabel: 地板：木地板", dearer);     // the new floor is no longer offered, the old one is
        Assert.Contains("/Panel-PayTipWindow", dearer);
        // the next login keeps the new floor
        output = Play(Then(ToStartWindow, "click Panel-StartWindow/AccountBtn", "wait 5", "click Panel-Mission/Btn-Close", "wait 1",
            "click Panel-MissionExit/Btn-OK", "wait 3", "click Btn-AinShop", "wait 3", "click Btn-Refit", "wait 1", "show"));
        Assert.Contains("m_InfoLabel: 地板：木地板", After(output, "clicked Btn-Refit"));
    }

    [Fact]
    public void AVipConsignsAGarmentAtHerPriceAndTakesItBack()
    {
        // VIP 2 is needed to consign; slot 0 of the check window gets the picker's element-1, its
        // price is raised twice with Btn-Add to 102 before OK, and the garment is later taken back
        // with Delete.
        OwnsGarments();
        server.Seed["player"]["vip"] = 2;
        string output = Play(Then(InTheShop, "click Btn-Check", "wait 1", "click Panel-CheckWindow/m_ElementList0", "wait 1",
            "click Panel-ClothingList/m_PosObj/element-1", "wait 1", "click Panel-CheckConfirm/Btn-Add", "click Panel-CheckConfirm/Btn-Add",
            "click Panel-CheckConfirm/Btn-OK", "wait 1", "click Btn-Check", "wait 1", "show", "click Panel-CheckWindow/m_ElementList1", "wait 1", "show",
            "click Panel-ClothingList/Btn-Close", "wait 1", "click Panel-CheckWindow/m_ElementList0/Btn-Delete", "wait 1", "show"));
        Assert.Contains("m_Price_Obj: 102寄售价格", After(output, "clicked Btn-Check"));
        Assert.Contains("m_NumObj: 数量: 2", After(output, "clicked Panel-CheckWindow/m_ElementList1"));      // one of her three 2-star hair pieces left the depot
        string back = After(output, "clicked Panel-CheckWindow/m_ElementList0/Btn-Delete");
        // Taking it back returns the garment to the depot, named in the result, and removes the
        // 102 price from the list.
        Assert.Contains("公主卷发 1 件", back);
        Assert.DoesNotContain("m_Price_Obj: 102", back);
    }

    [Fact]
    public void ConsigningNeedsVipTwo()
    {
        // VIP 1 is one level short, so a level warning shows and the check window does not open.
        server.Seed["player"]["vip"] = 1;
        string output = Play(Then(InTheShop, "click Btn-Check", "wait 1", "show"));
        Assert.Contains("VIP等级不足", output);
        Assert.DoesNotContain("/Panel-CheckWindow", output);
    }
}
