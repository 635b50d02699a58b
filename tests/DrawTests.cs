using Newtonsoft.Json.Linq;
using Xunit;

// The draws: the lucky roll, the egg, the street dial, the magic room.
public class DrawTests : GameTest
{
    const string Hairdo = "{ \"type\": 8, \"param\": 2052097 }";     // 公主卷发 (1002), one

    [Fact]
    public void TheLuckyRollDrawsFreeThenTenForGemsAndTheDrawnClothIsOwned()
    {
        server.Seed["answers"]["SCRetLuckyRoulInit"]["prize"] = JArray.Parse("[" + Hairdo + "]");
        string output = Play(Then(OnTheMap, "click Btn-LuckyRoll", "wait 2", "show", "click Btn-Roll1", "wait 1", "click Btn-Roll10", "wait 1",
            "click Btn-Detail", "wait 1", "hold Panel-LuckyRoll_Preview/m_PosObj/m_Element_Prefab 1", "show",
            "click Panel-LuckyRollWindow/Btn-Close", "wait 3", "show"));
        Assert.Contains("m_Label_FreeNum: 免费次数：1", output);
        Assert.Contains("m_Label_Price_Now_10: 40", output);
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
        string output = Play(Then(OnTheMap, "click Btn-LuckyRoll", "wait 2", "click Btn-Roll10", "wait 1", "click Btn-Roll10", "wait 1", "show"));
        Assert.Contains("/Panel-PayTipWindow", After(output, "waited"));
    }
}
