/*
 * Runs the dress-up missions through the game, from the world map's preview and story to the
 * dressing room, the counted-up score, its prizes and eggs, and the first mission's guided
 * tutorial. Each test builds a command run from InTheDressingRoom, Scored or the shared prefixes
 * and checks the printed window dumps. Prefs reads the PlayerPrefs file the run leaves in runDir
 * to check best scores and last outfits. Seed values set before Play choose the mission point,
 * power, gems, owned clothes or finished missions.
 */
using System.IO;
using Xunit;

// Dress-up missions: the preview and start, the story, the dressing room, the score and its prizes, the tutorial.
public class MissionTests : GameTest
{
    /// <summary>From the world map: the first mission's preview, its story skipped and accepted, the dressing room.</summary>
    static readonly string[] InTheDressingRoom = Then(OnTheMap,
        "click Btn-Start", "wait 1", "click Btn-Normal", "wait 3",
        "click Panel-Mission/Btn-Skip", "wait 1", "click Panel-MissionConfirm/Btn-Accept", "wait 3");

    /// <summary>
    /// The file lies under runDir/persistent, with a tab between key and value, as in
    /// BestScore-Mission-1小美\t8230.
    /// </summary>
    string Prefs() { return File.ReadAllText(Path.Combine(runDir, "persistent", "PlayerPrefs.txt")); }

    [Fact]
    public void ADressWornIsScoredByTheMissionsTableAndItsPrizesReachTheMap()
    {
        // Tab 7's first element puts on the dress; then come score, the two item windows, Next and
        // the two event pages back to the map.
        string output = Play(Then(InTheDressingRoom, "click m_TypeButtonList7", "wait 1", "show", "click element-0", "wait 1",
            "click m_Mission_0/Btn-Score", "wait 12", "show", "click Panel-ItemGetWindow/Btn-OK", "wait 1", "click Panel-ItemGetWindow/Btn-OK",
            "wait 1", "click Panel-MissionScore/Btn-Next", "wait 5", "click Panel-Event/Btn-Next", "wait 1", "click Panel-Event/Btn-Next", "wait 3", "show"));
        // The dress's name must show in tab 7's list.
        Assert.Contains("m_Label_Name: 星空礼服", output);
        // the hair, the shoes (the mission's own) and the dress (7002, in place of the top and the pants): 1910 + 1910 + 4410
        Assert.Contains("BestScore-Mission-1小美\t8230", Prefs());
        // The saved outfit starts with hair 1001, has zeros for empty slots and 7002 for the
        // dress.
        Assert.Contains("LastAvt-Mission-1小美\t1001,0,0,0,7002,", Prefs());
        Assert.Contains("m_Text: 喵~ 还算可以。", output);       // C
        string map = After(output, "/Base/m_Camera/Panel-WorldMapWindow");
        // 5100 is 5000 plus the 100 gold this grade pays (the 100 金币 checked in the low-grade
        // test); 27/30 is the power left after the mission.
        Assert.Contains("m_MoneyLabel: 5100", map);
        Assert.Contains("m_PowerLabel: 27/30", map);
    }

    [Fact]
    public void ATimedMissionCountsDownFromItsTimeLimitAndIsScoredWhenTheTimeIsUp()
    {
        server.Seed["player"]["pos"] = 3;      // the third point: mission 3, 60 seconds
        // Nothing is worn; after 62 seconds the 60-second limit has run out, and the mission is
        // scored on its own.
        string output = Play(Then(InTheDressingRoom, "show", "wait 62", "show", "wait 12", "show"));
        Assert.Contains("m_Label_Time: 剩余时间\n60.0", output);
        // The ready-to-go panel must have shown before the countdown.
        Assert.Contains("/Base/m_Camera/Panel-1v1-ReadyToGo", output);
        string done = After(output, "/Base/m_Camera/Panel-MissionScore");
        Assert.Contains("m_MissionNameLabel: 限时面试", done);
        // The score screen must not carry the duel's play panel, even though the ready panel is
        // shared with the duel.
        Assert.DoesNotContain("Panel-1v1-Play", done);
        // Only the key's presence is checked, not its score.
        Assert.Contains("BestScore-Mission-3小美\t", Prefs());
    }

    [Fact]
    public void ThePreviewShowsTheMissionsDropsAndTooLittlePowerOpensThePayTipInstead()
    {
        // Two power is less than the 3 a mission takes (30 down to 27 elsewhere), so Normal opens
        // the pay tip instead of the mission.
        server.Seed["player"]["power"] = 2;
        string output = Play(Then(OnTheMap, "click Btn-Start", "wait 1", "show", "click Btn-Normal", "wait 3", "show"));
        Assert.Contains("m_Label_Name: 丝线", After(output, "/Base/m_Camera/Panel-PrizePreview"));      // material 1 comes from mission 1
        Assert.DoesNotContain("Btn-Quick", After(output, "/Base/m_Camera/Panel-PrizePreview"));      // a never-played mission has no quick start
        Assert.Contains("/Base/m_Camera/Panel-PayTipWindow", After(output, "clicked Btn-Normal"));
        // With \r stripped, the Mission panel's path followed by a newline must not appear, so the
        // mission window never opened.
        Assert.DoesNotContain("/Base/m_Camera/Panel-Mission\n", After(output, "clicked Btn-Normal").Replace("\r", ""));
    }

    [Fact]
    public void TheStoryIsToldLineByLineItsKeyLineInRedThenTheMissionIsDeclinedForTheMap()
    {
        // Three Next clicks walk the story line by line, and Return on the confirmation declines
        // the mission.
        string output = Play(Then(NewPlayer, "click Panel-Mission/Btn-Next", "wait 1", "show", "click Panel-Mission/Btn-Next", "wait 2", "show",
            "click Panel-Mission/Btn-Next", "wait 1", "show", "click Panel-MissionConfirm/Btn-Return", "wait 3", "show"));
        // Each dialog box is followed on the next line by its speaker's name: the normal box for
        // one line, the red box for the key line.
        Assert.Contains("m_DialogBox_Normal: 好呀, 我该穿什么?\n  m_Actor_Name_Label: 贝露", output.Replace("\r", ""));
        Assert.Contains("m_DialogBox_Red: 选你最喜欢的搭配就好。\n  m_Actor_Name_Label: 米娜", output.Replace("\r", ""));
        Assert.Contains("m_Title_Label: 接受任务吗?", output);
        // Declining leaves the money at 5000.
        Assert.Contains("m_MoneyLabel: 5000", After(output, "/Base/m_Camera/Panel-WorldMapWindow"));
    }

    [Fact]
    public void AGarmentHeldShowsItsInfoOnceForTheTutorialAndTheLockedButtonOnlyTells()
    {
        server.Seed["player"]["pos"] = 5;      // mission 5: its tutorial cover shows how to hold a garment
        // The held press on the dress brings up its info, and the cover must still be at its press
        // step.
        string output = Play(Then(InTheDressingRoom, "click m_TypeButtonList7", "wait 1", "hold element-0 1", "show", "click Btn-Lock", "wait 1", "show"));
        string held = After(output, "held element-0");
        Assert.Contains("m_NameLabel: 星空礼服", held);
        Assert.Contains("/Base/m_Camera/Panel-Cover-Press", held);        // at its third step, not run through while the info is shown
        // The locked button only shows its not-yet-open message.
        Assert.Contains("m_Label_Info: 该功能暂未开放, 敬请期待", After(output, "clicked Btn-Lock"));
    }

    [Fact]
    public void TheStrategyIsFreeOnceThenBoughtWithGoldAndTooFewGemsOpenThePayTip()
    {
        // Five gems are too few for the gem strategy.
        server.Seed["player"]["gem"] = 5;
        // The first tip is free, the second is bought with gold after its confirmation, and the
        // third's confirmation ends at the pay tip.
        string output = Play(Then(InTheDressingRoom, "click m_Button_S_Tip", "wait 1", "click m_ElementList0", "click m_ElementList1", "wait 1",
            "click Panel-FailTipCost/Btn-OK", "wait 2", "click m_ElementList2", "wait 1", "click Panel-FailTipCost/Btn-OK", "wait 2", "show",
            "click Panel-ChangeClothing/Btn-Close", "wait 1", "click Panel-ChangeExit/Btn-OK", "wait 3", "show"));
        string tips = After(output, "/Base/m_Camera/Panel-FailTipWindow");
        // the free and the gold strategy shown, the gem strategy still for sale
        Assert.Contains("免费攻略: 穿上连衣裙[-]\n  m_Label_Text: [3D2839]金币攻略: 选择高级上衣[-]\n  m_Label_Text: [48B4D7]宝石攻略[-]", tips.Replace("\r", ""));
        Assert.Contains("/Base/m_Camera/Panel-PayTipWindow", tips);
        string map = After(output, "/Base/m_Camera/Panel-WorldMapWindow");
        // 4500 is 5000 less the gold strategy's 500, and the gems stay at the seeded 5.
        Assert.Contains("m_MoneyLabel: 4500", map);
        Assert.Contains("m_GemLabel: 5", map);
    }

    /// <summary>The mission submitted as the dressing room has it, and its score counted up.</summary>
    static readonly string[] Scored = Then(InTheDressingRoom, "click m_Mission_0/Btn-Score", "wait 12", "show");

    [Fact]
    public void ALowGradeShowsItsScoreAndPrizesOneByOneAndOffersTheDepot()
    {
        string output = Play(Then(Scored, "click Panel-ItemGetWindow/Btn-OK", "wait 1", "show", "click m_Fail_Obj/Btn-ToDepot", "wait 3", "show"));
        // The score is counted up one digit per m_NumList slot, read left to right: 0, 7, 6, 4, 0
        // is 07640, the 7640 the ranking test finds for this unchanged outfit.
        string score = After(output, "clicked m_Mission_0/Btn-Score").Replace("\r", "");
        Assert.Contains("m_NumList0 (num-0)\n  m_NumList1 (num-7)\n  m_NumList2 (num-6)\n  m_NumList3 (num-4)\n  m_NumList4 (num-0)", score);   // 1001, 2001, 3001, 6001
        // This grade pays 100 gold, and its material drop follows in its own item window.
        Assert.Contains("m_InfoLabel: 获得金币\n100 金币", score);
        Assert.Contains("丝线 1 个", After(output, "clicked Panel-ItemGetWindow/Btn-OK"));
        // The help button is expected only at SSS, as in the SSS test.
        Assert.DoesNotContain("[helpBtn]", score);
        // The fail block's depot button opens the depot window.
        Assert.Contains("/Base/m_Camera/Panel-DepotWindow", After(output, "clicked m_Fail_Obj/Btn-ToDepot"));
    }

    [Fact]
    public void TheMissionsRankingHasThePlayersBestScoreAmongTheOthers()
    {
        string output = Play(Then(Scored, "click Btn-ToWorldMap", "wait 3", "click Btn-MissionTaxis", "wait 2", "show"));
        string ranking = After(output, "/Base/m_Camera/Panel-MissionTaxis").Replace("\r", "");
        // The player's 7640 ranks fourth, right after 莉莉's 9800.
        Assert.Contains("m_AinInfo_Label: 我的排名: 第4名", ranking);
        Assert.Contains("m_Name_Label: 莉莉\n  m_Score_Label: 9800\n  m_Index_Label: 4\n  m_Name_Label: 小美\n  m_Score_Label: 7640", ranking);
    }

    [Fact]
    public void AnSSSOutfitOffersTheShareAndHelpAndOpensTheEgg()
    {
        // Thirteen parts, each given its x002 garment and worn through its tab's first element.
        int[] parts = { 1, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };
        server.Seed["lady"]["clothes"] = new Newtonsoft.Json.Linq.JArray(System.Array.ConvertAll(parts, p => p * 1000 + 2));
        var dress = new System.Collections.Generic.List<string>();
        foreach (int p in parts) dress.AddRange(new[] { "click m_TypeButtonList" + p, "click element-0" });
        string output = Play(Then(Then(InTheDressingRoom, dress.ToArray()), "click m_Mission_0/Btn-Score", "wait 12", "show", "click Panel-MissionScore/Btn-Next", "wait 1", "show"));
        string score = After(output, "clicked m_Mission_0/Btn-Score").Replace("\r", "");
        Assert.Contains("m_NumList0 (num-5)\n  m_NumList1 (num-0)\n  m_NumList2 (num-1)\n  m_NumList3 (num-3)", score);     // 50130: SSS
        // SSS brings the top cat quote, the help button, 500 gold and, after Next, the egg panel.
        Assert.Contains("m_Text: 喵~ 太完美了!", score);
        Assert.Contains("[helpBtn]", score);
        Assert.Contains("500 金币", score);
        Assert.Contains("/Base/m_Camera/Panel-Egg", After(output, "clicked Panel-MissionScore/Btn-Next"));
    }

    [Fact]
    public void NothingWornIsNotSubmitted()
    {
        // the dress takes the top and the pants off; taken off in turn, nothing is left to wear
        string output = Play(Then(InTheDressingRoom, "click m_TypeButtonList7", "click element-0", "wait 1", "click element-0", "wait 1", "click m_Mission_0/Btn-Score", "wait 2", "show"));
        // After cuts from the refused score click, and no score window may follow it.
        string after = After(output, "clicked m_Mission_0/Btn-Score");
        Assert.Contains("m_InfoLabel: 还没有穿衣服哦!", after);
        Assert.DoesNotContain("Panel-MissionScore", after);
    }

    [Fact]
    public void ANewPlayersFirstMissionIsGuidedStepByStepToTheMap()
    {
        // A whole guided first mission: the intro event pages, the story, acceptance, tab 7 and
        // the dress, a tap on the dressing room's background, the score, the item windows, the
        // event pages and the cover's two steps.
        string output = Play(Then(NewPlayer, "wait 4", "click Panel-Event/Btn-Next", "wait 2", "click Panel-Event/Btn-Next", "wait 1", "show",
            "click Panel-Mission/Btn-Next", "wait 2", "click Panel-Mission/Btn-Next", "wait 2", "click Panel-Mission/Btn-Next", "wait 2", "show",
            "click Panel-MissionConfirm/Btn-Accept", "wait 3", "click m_TypeButtonList7", "wait 1", "click element-0", "wait 1", "click Panel-ChangeClothing/m_BG", "wait 1", "show",
            "click m_Mission_0/Btn-Score", "wait 12", "click Panel-ItemGetWindow/Btn-OK", "wait 1", "click Panel-ItemGetWindow/Btn-OK", "click Panel-MissionScore/Btn-Next",
            "wait 5", "click Panel-Event/Btn-Next", "wait 1", "click Panel-Event/Btn-Next", "wait 3", "click Panel-Cover-ChangeAttire/Btn-Next", "click Panel-Cover-ChangeAttire/Btn-Next", "wait 1", "show"));
        // the intro story told, the cover's first step; the mission's key line and its confirmation; the dressing room's tab, garment and return
        string intro = output.Substring(output.IndexOf("clicked Panel-Event"), output.IndexOf("clicked Panel-Mission/") - output.IndexOf("clicked Panel-Event"));
        // intro spans from the first event click to the first mission click: it must show the
        // cover's first step and no event panel.
        Assert.Contains("[m_Cover_Obj_List0]", intro);
        Assert.DoesNotContain("/Panel-Event", intro);
        Assert.Contains("[m_Cover_Obj_List2]", After(output, "clicked Panel-Mission/Btn-Next"));
        Assert.Contains("[m_Cover_Obj_List6]", After(output, "clicked Panel-ChangeClothing/m_BG"));
        // The map after the cover's last Next shows the mission's 100 gold and no cover left.
        string map = After(output, "clicked Panel-Cover-ChangeAttire/Btn-Next");
        Assert.Contains("m_MoneyLabel: 5100", map);
        Assert.DoesNotContain("/Panel-Cover-ChangeAttire", map);
    }

    [Fact]
    public void ADoneMissionIsReplayedQuicklyWithoutItsStories()
    {
        server.Seed["player"]["missions"] = new Newtonsoft.Json.Linq.JObject { ["1"] = 7640 };     // mission 1 done with a C
        // The new-player steps are typed out inline, then Btn-Quick starts the done mission
        // without its story.
        string output = Play(Then(ToStartWindow, "click Panel-StartWindow/AccountBtn", "wait 1", "type Panel-UserName/m_Label_Name 小美", "click Panel-UserName/Btn-OK", "wait 5",
            "click Btn-Start", "wait 1", "click Btn-Quick", "wait 3", "show", "click m_TypeButtonList7", "wait 1", "click element-0", "wait 1",
            "click m_Mission_0/Btn-Score", "wait 12", "click Panel-MissionScore/Btn-Next", "wait 3", "show"));
        string quick = After(output, "clicked Btn-Quick");
        // The quick start opens the mission's dressing room, and no Mission panel appears.
        Assert.Contains("m_MissionName_Label: 第一次打扮", quick);
        Assert.DoesNotContain("/Panel-Mission\n", quick.Replace("\r", ""));
        string map = After(output, "clicked Panel-MissionScore/Btn-Next");
        // Finishing a replayed mission shows no event pages, and power still drops by 3.
        Assert.DoesNotContain("/Panel-Event", map);
        Assert.Contains("m_PowerLabel: 27/30", map);
        // The dress lifts the best score from the seeded 7640 to 8230.
        Assert.Contains("BestScore-Mission-1小美\t8230", Prefs());
    }

    [Fact]
    public void TheGameOpensWithTheIntroMovieThenTheDownloadScene()
    {
        // A single show with no clicks: the intro movie is already gone, and the download scene is
        // up.
        string output = Play("show");
        Assert.DoesNotContain("/MoviePlay", output);
        Assert.Contains("/Panel-DownLoad", output);
    }
}
