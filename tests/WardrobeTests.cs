using Xunit;

// The wardrobe: the depot, buying and trying on garments, making them, materials, the beauty salon, the background.
public class WardrobeTests : GameTest
{
    static readonly string[] InTheDepot = Then(OnTheMap, "click Btn-Depot", "wait 2");

    [Fact]
    public void TheDepotSellsAGarmentForGemsAndOneForGoldAndTheMapShowsWhatIsLeft()
    {
        string output = Play(Then(InTheDepot, "show", "click Btn-Part-CLOTH", "wait 1",
            "click element-1", "click m_Button_Buy", "wait 2", "click Panel-ItemGetWindow/Btn-OK",
            "click element-0", "click m_Button_Buy", "wait 2", "click Panel-ItemGetWindow/Btn-OK",
            "click m_ItemType_List1", "wait 1", "show", "click m_ItemType_List2", "wait 1", "show",
            "click Panel-DepotWindow/Btn-Close", "wait 3", "show"));
        Assert.Contains("m_Label_All: 全部", output);
        Assert.Contains("俏皮刘海[-] [FF6D3B]0[-] [3D2839]件", output);
        string owned = After(output, "clicked m_ItemType_List1");
        Assert.Contains("白色衬衫[-] [FF6D3B]1", owned);
        Assert.Contains("蕾丝上衣[-] [FF6D3B]1", owned);
        Assert.DoesNotContain("蕾丝上衣", After(output, "clicked m_ItemType_List2").Split("clicked Panel-DepotWindow")[0]);
        string map = After(output, "/Panel-WorldMapWindow");
        Assert.Contains("m_MoneyLabel: 4200", map);
        Assert.Contains("m_GemLabel: 20", map);
    }

    [Fact]
    public void TooFewGemsOpenThePayTipAndBuyNothing()
    {
        string output = Play(Then(InTheDepot, "click Btn-Part-CLOTH", "wait 1",
            "click element-1", "click m_Button_Buy", "wait 2", "click Panel-ItemGetWindow/Btn-OK",
            "click element-1", "click m_Button_Buy", "wait 2", "show"));
        string last = After(output, "waited");
        Assert.Contains("/Panel-PayTipWindow", last);
        Assert.Contains("蕾丝上衣[-] [FF6D3B]1", last);
    }
}
