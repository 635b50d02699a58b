/*
 * Tests for the world map and the chapter mission map, played against the seeded server. Played
 * stores mission scores, creates the player with one run of NewPlayer, and returns the script
 * steps that log back in from the start window. Scores show as grades on the chapter points: 25000
 * as S and 16000 as A.
 */
using Newtonsoft.Json.Linq;
using Xunit;

// The world map and the chapter's mission map, from where the player stands after login.
public class WorldMapTests : GameTest
{
    const string Level = "Panel-MissionMapWindow/m_PosObj/level-";

    /// <summary>A returning player whose record holds these mission scores.</summary>
    string[] Played(string scores)
    {
        // The scores are keyed by mission number.
        server.Seed["player"]["missions"] = JObject.Parse(scores);
        // This first run only creates the account. The returned steps are what the later Play
        // runs.
        Play(NewPlayer);
        return Then(ToStartWindow, "click Panel-StartWindow/AccountBtn", "wait 5");
    }

    [Fact]
    public void TheMapsButtonsOpenTheLuckyRollAndThePrizeCentre()     // the salon opens from the dressing room (WardrobeTests)
    {
        string output = Play(Then(OnTheMap, "click Btn-LuckyRoll", "wait 1", "show", "click m_Button_PrizeCenter", "wait 1", "show"));
        Assert.Contains("m_Label_Title: 幸运抽抽乐", After(output, "clicked Btn-LuckyRoll"));
        // The prize centre opens as the hub's fourth list entry, m_WindowList3.
        Assert.Contains("[m_WindowList3/PrizeCenter]", After(output, "clicked m_Button_PrizeCenter"));     // the hub's prize tab
    }

    [Fact]
    public void TheChapterMapShowsTheGradesAndTheGirlWalksToAnOpenPoint()
    {
        // Missions 1 and 2 are cleared with S and A, so point 2 is open. Point 3 stays locked
        // because the chapter needs every mission cleared and two S grades.
        string output = Play(Then(Played("{ '1': 25000, '2': 16000 }"), "show",
            "click level-1/m_Point_Obj_List3/m_BG_Disable", "show", "click level-1/m_Point_Obj_List2/m_BG_Enable", "wait 1", "click m_Actor_Obj/m_Normal_Obj", "wait 1", "show"));
        string map = After(output, "/Base/m_Camera/Panel-MissionMapWindow");
        Assert.Contains("m_Point_Obj_List0/m_BG_S]", map);
        Assert.Contains("m_Point_Obj_List1/m_BG_A]", map);
        Assert.Contains("m_Point_Obj_List2/m_BG_Enable]", map);
        Assert.Contains("m_Label_Info: 完成本地图所有关卡，并获得2个S才可以解锁哦～", After(output, "clicked level-1/m_Point_Obj_List3"));
        // Clicking the girl after choosing the open point shows that point's mission.
        Assert.Contains("m_Label_MissionName: 限时面试", After(output, "clicked m_Actor_Obj/m_Normal_Obj"));
    }

    [Fact]
    public void TheSChestAndTheClearPresentGiveTheirPrizesOnce()
    {
        // With three S grades the S chest opens. Its prize is taken, then the clear present box is
        // taken, and then the first chest is clicked again.
        string output = Play(Then(Played("{ '1': 25000, '2': 25000, '3': 25000 }"),
            "click level-1/m_BoxList0", "wait 1", "show", "click Panel-BoxPreviewWindow/m_Button_GetPrize", "wait 1", "show", "click Panel-ItemGetWindow/Btn-OK", "click Panel-ItemGetWindow/Btn-OK",
            "click level-1/m_BoxList1", "wait 1", "click Panel-BoxPreviewWindow/m_Button_GetPrize", "wait 1", "click level-1/m_BoxList0", "wait 1", "show"));
        Assert.Contains("m_Label_GetPrize: 领取奖励", output);
        Assert.Contains("m_InfoLabel: 获得金币\n1000 金币", output);
        string after = After(output, "waited");
        // 6500 gold and 60 gems are checked once both prizes are in. The first chest then reads as
        // already collected, so it didn't pay a second time.
        Assert.Contains("m_MoneyLabel: 6500", after);
        Assert.Contains("m_GemLabel: 60", after);
        Assert.Contains("m_Label_GetPrize: 已领取", after);
    }

    [Fact]
    public void ALockedChestCannotBeOpened()
    {
        // The preview of the locked chest opens, but its button does nothing.
        string output = Play(Then(OnTheMap, "click level-1/m_BoxList0", "wait 1", "show", "click Panel-BoxPreviewWindow/m_Button_GetPrize", "wait 1", "show"));
        Assert.Contains("m_Label_GetPrize: 未解锁", output);
        // The preview's get-prize button can't be found afterwards, so that click had no effect.
        Assert.Contains("no such object", After(output, "clicked level-1/m_BoxList0"));
        // Gold stays at the default 5000.
        Assert.Contains("m_MoneyLabel: 5000", After(output, "waited"));
    }

    [Fact]
    public void AChapterChangesAtItsTransportPointAndFromTheListOnceItsPackIsThere()
    {
        // Five cleared missions take the player to point 3's transport, which leads to the second
        // chapter. Asking for the third chapter from the list first shows the resource-pack
        // prompt. After confirming it twice and waiting, the third chapter opens.
        string output = Play(Then(Played("{ '1': 25000, '2': 25000, '3': 25000, '4': 35000, '5': 25000 }"),
            "click level-1/m_Point_Obj_List3/m_BG_Enable", "wait 1", "click m_Actor_Obj/m_Switch_Next_Obj", "wait 3", "show",
            "click Btn-SwitchMap", "wait 1", "click element-2/m_Button_Switch", "wait 1", "show", "click CueWindow/cueObj/okBtn", "wait 3",
            "click element-2/m_Button_Switch", "click CueWindow/cueObj/okBtn", "wait 5", "click element-2/m_Button_Switch", "wait 3", "show"));
        string second = After(output, "clicked m_Actor_Obj/m_Switch_Next_Obj");
        Assert.Contains("m_Label_MapName: 时尚之都", second);
        Assert.Contains("level-2/m_Actor_Obj/m_Switch_Last_Obj]", second);
        Assert.Contains("cueStr: 进入该章节需要下载资源包，请先下载21~30关资源包", output);
        Assert.Contains("m_Label_MapName: 星光海岸", After(output, "waited"));
    }

    [Fact]
    public void AnAScoreUnlocksTheNextPoint()
    {
        // The four lady clothes are what the four type lists offer as their first element.
        server.Seed["lady"]["clothes"] = JArray.Parse("[ 7002, 8002, 9002, 10002 ]");
        string output = Play(Then(OnTheMap, "click Btn-Start", "wait 1", "click Btn-Normal", "wait 3",
            "click Panel-Mission/Btn-Skip", "wait 1", "click Panel-MissionConfirm/Btn-Accept", "wait 3",
            "click m_TypeButtonList7", "wait 1", "click element-0", "click m_TypeButtonList8", "wait 1", "click element-0",
            "click m_TypeButtonList9", "wait 1", "click element-0", "click m_TypeButtonList10", "wait 1", "click element-0",
            "click m_Mission_0/Btn-Score", "wait 12", "show", "click Panel-ItemGetWindow/Btn-OK", "wait 1", "click Panel-ItemGetWindow/Btn-OK",
            "wait 1", "click Panel-MissionScore/Btn-Next", "wait 5", "click Panel-Event/Btn-Next", "wait 2", "show",
            "wait 6", "click m_Actor_Obj/m_Normal_Obj", "wait 1", "show"));
        string unlocking = After(output, "clicked Panel-Event/Btn-Next");
        // Keeps only the frames before the walk. Here point 1 must still be disabled and the world
        // map must not have opened.
        unlocking = unlocking.Substring(0, unlocking.IndexOf("clicked m_Actor_Obj"));
        Assert.DoesNotContain("Panel-WorldMapWindow", unlocking);
        Assert.Contains("m_Point_Obj_List0/m_BG_A]", unlocking);
        Assert.Contains("m_Point_Obj_List1/m_BG_Disable]", unlocking);
        string unlocked = After(output, "clicked m_Actor_Obj/m_Normal_Obj");     // the girl walked to the new point
        // After the wait and the walk, point 1 is enabled and shows the next mission.
        Assert.Contains("m_Point_Obj_List1/m_BG_Enable]", unlocked);
        Assert.Contains("m_Label_MissionName: 公园约会", unlocked);
    }
}
