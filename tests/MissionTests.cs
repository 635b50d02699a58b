using System.IO;
using Xunit;

// Dress-up missions: the preview and start, the story, the dressing room, the score and its prizes, the tutorial.
public class MissionTests : GameTest
{
    /// <summary>From the world map: the first mission's preview, its story skipped and accepted, the dressing room.</summary>
    static readonly string[] InTheDressingRoom = Then(OnTheMap,
        "click Btn-Start", "wait 1", "click Panel-PrizePreview/Btn-Normal", "wait 3",
        "click Panel-Mission/Btn-Skip", "wait 1", "click Panel-MissionConfirm/Btn-Accept", "wait 3");

    string Prefs() { return File.ReadAllText(Path.Combine(runDir, "persistent", "PlayerPrefs.txt")); }

    [Fact]
    public void ADressWornIsScoredByTheMissionsTableAndItsPrizesReachTheMap()
    {
        string output = Play(Then(InTheDressingRoom, "click m_TypeButtonList7", "wait 1", "show", "click element-0", "wait 1",
            "click m_Mission_0/Btn-Score", "wait 12", "show", "click Panel-ItemGetWindow/Btn-OK", "wait 1", "click Panel-ItemGetWindow/Btn-OK",
            "wait 1", "click Panel-MissionScore/Btn-Next", "wait 5", "click Panel-Event/Btn-Next", "wait 1", "click Panel-Event/Btn-Next", "wait 3", "show"));
        Assert.Contains("m_Label_Name: 星空礼服", output);
        // the hair, the shoes (the mission's own) and the dress (7002, in place of the top and the pants): 1910 + 1910 + 4410
        Assert.Contains("BestScore-Mission-1小美\t8230", Prefs());
        Assert.Contains("LastAvt-Mission-1小美\t1001,0,0,0,7002,", Prefs());
        Assert.Contains("m_Text: 喵~ 还算可以。", output);       // C
        string map = After(output, "/Base/m_Camera/Panel-WorldMapWindow");
        Assert.Contains("m_MoneyLabel: 5100", map);
        Assert.Contains("m_PowerLabel: 27/30", map);
    }

    [Fact]
    public void ATimedMissionCountsDownFromItsTimeLimitAndIsScoredWhenTheTimeIsUp()
    {
        server.Seed["player"]["pos"] = 3;      // the third point: mission 3, 60 seconds
        string output = Play(Then(InTheDressingRoom, "show", "wait 62", "show", "wait 12", "show"));
        Assert.Contains("m_Label_Time: 剩余时间\n60.0", output);
        Assert.Contains("/Base/m_Camera/Panel-1v1-ReadyToGo", output);
        string done = After(output, "/Base/m_Camera/Panel-MissionScore");
        Assert.Contains("m_MissionNameLabel: 限时面试", done);
        Assert.DoesNotContain("Panel-1v1-Play", done);
        Assert.Contains("BestScore-Mission-3小美\t", Prefs());
    }
}
