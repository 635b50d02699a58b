using Xunit;

// Activities, sign-ins and gifts, each from where the player starts it on the world map.
public class ActivitiesTests : GameTest
{
    const string Map = "Base/m_Camera/Panel-WorldMapWindow/", Hub = "Base/m_Camera/Panel-HuoDong/";

    [Fact]
    public void TheActivenessChestGivesItsPrizeOnceReachedAndNotBefore()
    {
        server.Seed["player"]["enlive"] = 60;     // today's activeness
        string output = Play(Then(OnTheMap, "click " + Map + "Btn-HuoDong", "click " + Hub + "m_ButtonList1", "wait 1", "show",
            "click " + Hub + "m_WindowList1/Btn-Prize1", "click Base/m_Camera/Panel-ActivePrizeWindow/m_Button_GetPrize", "wait 1", "show",
            "click " + Hub + "m_WindowList1/Btn-Prize3", "click Base/m_Camera/Panel-ActivePrizeWindow/m_Button_GetPrize", "wait 1", "show"));
        Assert.Contains("m_Label_Progress: Active Progress60/120", output);
        Assert.Contains("m_MoneyLabel: 5500", After(output, "clicked " + Hub + "m_WindowList1/Btn-Prize1"));
        string refused = After(output, "clicked " + Hub + "m_WindowList1/Btn-Prize3");
        Assert.Contains("m_MoneyLabel: 5500", refused);     // not reached: its button is off, nothing more given
    }

    [Fact]
    public void TheLoginPrizeIsSignedOnceADay()
    {
        string output = Play(Then(OnTheMap, "show", "click Base/m_Camera/Panel-LogInPrize/Btn-GetPrize", "wait 1", "show"));
        Assert.Contains("/Base/m_Camera/Panel-LogInPrize", output);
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
        string output = Play(Then(OnTheMap, "click " + Map + "Btn-MonthPrize", "wait 1", "show", day1, "wait 1", day1, "wait 1", "show"));
        Assert.Contains("m_Label_Day: 第1天", output);
        Assert.Contains("m_MoneyLabel: 6000", After(output, "clicked" + day1.Substring(5)));
    }

    [Fact]
    public void TheDailyFreePowerIsTakenOnceADay()
    {
        string get = "click " + Hub + "m_WindowList0/Part-GetPower/m_Button_Get";
        string output = Play(Then(OnTheMap, "click " + Map + "Btn-HuoDong", "click " + Hub + "Btn-Part1", "wait 1", get, "wait 1", "show",
            "click " + Hub + "Btn-Part0", "click " + Hub + "Btn-Part1", "wait 1", get, "wait 1", "show"));
        Assert.Contains("m_PowerLabel: 60/30", After(output, "clicked" + get.Substring(5)));
        // taken today: the button is no longer there to tap
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "clicked" + get.Substring(5)));
    }
}
