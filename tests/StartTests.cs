using System.IO;
using Xunit;

// The start, as a player goes through it, from the launch to the world map.
public class StartTests : GameTest
{
    [Fact]
    public void TheConfigurationLeadsToThePlacardAndTheAnnouncement()
    {
        string output = Play("wait 1", "show", "click Panel-DownLoad/ClosePlacard", "wait 1", "show");
        Assert.Contains("[ClosePlacard]", output);
        // The tip is matched by any of three words, not by its whole text, so whichever of these
        // tips shows will pass.
        Assert.Matches("tipsLab: (每天|完成|任务)", output);
        Assert.Contains("m_Text_Label: 开服公告", output);
    }

    [Fact]
    public void ClosingTheAnnouncementUnpacksTheFilesAndPassesTheVersionCheck()
    {
        string output = Play(Then(ToStartWindow, "show"));
        // Closing the announcement unpacks the bundled files into the persistent folder before the
        // start window opens.
        Assert.True(File.Exists(Path.Combine(runDir, "persistent", "etc.unity3d")));
        // the version check found the server's resource version 4 newer: its patch was fetched, checked and applied
        Assert.StartsWith("资源版本 4", File.ReadAllText(Path.Combine(runDir, "persistent", "res_notes.txt")));
        // PlayerPrefs.txt holds each key and its value separated by a tab. The stored resource
        // version must match the applied patch.
        Assert.Contains("ResVersion\t4", File.ReadAllText(Path.Combine(runDir, "persistent", "PlayerPrefs.txt")));
        Assert.Contains("/Panel-StartWindow", output);
        Assert.Contains("VersionLab: 当前版本: 1.1.5.2000", output);
    }

    [Fact]
    public void AnUnreachableConfigurationOffersToRetry()
    {
        // The server is stopped before the launch, so fetching the configuration fails.
        server.Stop();
        string output = Play("wait 1", "show");
        Assert.Contains("获取服务器列表异常", output);
    }

    [Fact]
    public void ANewPlayerMustGiveAName()
    {
        string output = Play(Then(ToStartWindow, "click Panel-StartWindow/AccountBtn", "wait 1", "click Panel-UserName/Btn-OK", "wait 1", "show"));
        Assert.Contains("/Panel-UserName", output);
        Assert.Contains("请输入名字", output);
    }

    [Fact]
    public void EscapeAsksBeforeQuitting()
    {
        string output = Play(Then(ToStartWindow, "key Escape", "show", "click CueWindow/cueObj/okBtn", "show"));
        Assert.Contains("您是否要退出游戏?", output);
    }

    [Fact]
    public void SwitchingAccountIsRefusedAndTheGameStartsAgain()
    {
        string output = Play(Then(ToStartWindow, "click Panel-StartWindow/Btn-SwitchAcc", "wait 1", "show", "click CueWindow/cueObj/okBtnMid", "wait 1", "show"));
        Assert.Contains("cueStr: 请重新登陆游戏!", output);
        // Only the output after the last cue click counts, because the download panel is already
        // listed at launch.
        Assert.Contains("/Panel-DownLoad", output.Substring(output.LastIndexOf("clicked CueWindow")));
    }

    [Fact]
    public void ANewPlayerNamedHerselfAndLeavesTheFirstMissionForTheWorldMap()
    {
        string output = Play(Then(NewPlayer, "show", "click Panel-Mission/Btn-Close", "wait 1", "click Panel-MissionExit/Btn-OK", "wait 3", "show"));
        Assert.Contains("m_MissionNameLabel: 第一次打扮", output);
        string map = output.Substring(output.LastIndexOf("/Base/m_Camera/Panel-WorldMapWindow"));
        Assert.Contains("m_Title_Label: 小美", map);
        // 5000 is a new player's starting gold.
        Assert.Contains("m_MoneyLabel: 5000", map);
    }

    [Fact]
    public void AReturningPlayerLogsInWithoutANewName()
    {
        Play(NewPlayer);
        // The first play leaves the named player on the server, so this second launch logs in as a
        // returning player.
        string output = Play(Then(ToStartWindow, "click Panel-StartWindow/AccountBtn", "wait 5", "show"));
        Assert.DoesNotContain("/Panel-UserName", output);
        Assert.Contains("m_MissionNameLabel: 第一次打扮", output);
    }

    [Fact]
    public void AGameOlderThanTheServersIsToldToDownloadTheNewVersion()
    {
        // This is newer than the game's own 1.1.5.2000, which the start window shows.
        server.Seed["client"] = "1.2.0.0";
        string output = Play(Then(ToStartWindow, "click Panel-StartWindow/AccountBtn", "wait 1", "show"));
        Assert.Contains("您的版本太旧了", output);
        Assert.DoesNotContain("/Panel-UserName", output);
    }

    [Fact]
    public void AChapterPackIsDownloadedAndItsRewardClaimed()
    {
        string output = Play(Then(OnTheMap, "click Btn-DownRes", "wait 2", "click curTable/InfoObj/BtnDown", "wait 3", "show", "click curTable/InfoObj/BtnDown", "wait 1", "show"));
        Assert.Contains("ProgressName: 下载中：3/3", output);
        Assert.True(File.Exists(Path.Combine(runDir, "persistent", "hair-2.unity3d")));
        // Only the listing after the final wait, which follows the second BtnDown tap, counts.
        string claimed = output.Substring(output.LastIndexOf("waited"));
        Assert.Contains("LabBtnName: 已完成", claimed);
        // The 5000 starting gold plus the pack's reward of 1000.
        Assert.Contains("m_MoneyLabel: 6000", claimed);
    }
}
