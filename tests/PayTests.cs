/*
 * Drives the game through scripted click-and-wait sessions and checks the UI dumps that each
 * "show" step writes to Play's output, usually only the part After a given click's marker. Seed
 * sets the server's starting player before a session, and a second Play call reads the state the
 * first left behind, on the server or in PlayerPrefs.txt under runDir. For the platform SDK's
 * callbacks, the local Scene builds a small scene in this process instead of playing a session,
 * and the tests call the managers directly. The tests cover gem recharges, the VIP pack, the mall,
 * settings, the BBS button, the outfit memory, the photo lock, billed payments, shares and the
 * sharers' achievement.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Paying, settings, notices and sharing, from where the player starts them.
public class PayTests : GameTest
{
    [Fact]
    public void RechargingGemsFromTheMapEndsUnpaid()
    {
        // The gem pack shows its +330, but choosing it only brings up a not-yet-open notice; after
        // its OK the gems are still the starting 50.
        string output = Play(Then(OnTheMap, "click Btn-BuyGem", "wait 1", "show", "click m_Element_Gem1", "wait 1", "show",
            "click CueWindow/cueObj/okBtnMid", "wait 1", "show"));
        Assert.Contains("m_InfoLabel: 宝石+330", output);
        Assert.Contains("cueStr: 该功能暂未开放!", After(output, "clicked m_Element_Gem1"));
        Assert.Contains("m_GemLabel: 50", After(output, "clicked CueWindow"));
    }

    /// <summary>The player of an earlier launch, who left the first mission, back on the world map.</summary>
    static readonly string[] Returning = Then(ToStartWindow,
        "click Panel-StartWindow/AccountBtn", "wait 5", "click Panel-Mission/Btn-Close", "wait 1", "click Panel-MissionExit/Btn-OK", "wait 3");

    /// <summary>
    /// Reaches the mall by way of the gem button and the activity window's cash-recharge page,
    /// where the VIP present is shown first.
    /// </summary>
    static readonly string[] ToTheMall =
    {
        "click Btn-BuyGem", "wait 1", "click Base/m_Camera/Panel-WorldMapWindow/Btn-HuoDong", "click Base/m_Camera/Panel-HuoDong/Btn-Part5", "wait 1",
        "click Base/m_Camera/Panel-HuoDong/m_WindowList0/Part-CashRecharge/Btn-ToMall", "wait 1",
    };

    [Fact]
    public void AVipBuysHerLevelsPackOnceAndTheNextWaitsForTheNextLevel()
    {
        server.Seed["player"]["vip"] = 1;       // the test's own call: a player who paid before
        string output = Play(Then(Then(OnTheMap, ToTheMall), "show",
            "click m_VipPresent/Btn-BuyVip", "wait 1", "show", "click m_VipPresent/Btn-BuyVip", "wait 1", "show"));
        // Splitting on the buy button's marker gives three pieces: before the first buy, between
        // the two buys, and after the second.
        string[] buys = output.Split("clicked m_VipPresent/Btn-BuyVip");
        Assert.Contains("m_Label_PresentPrice: 3000", buys[0]);
        Assert.Contains("m_Label_Name: 俏皮刘海*1", buys[0]);       // the pack's items
        Assert.Contains("m_Label_PresentPrice: 80", buys[1]);          // bought: the VIP 2 pack is next
        Assert.Contains("/Base/m_Camera/Panel-ItemGetWindow", buys[1]);
        // A second buy at VIP 1 is refused, since the next pack needs a higher level than she has.
        Assert.Contains("m_InfoLabel: VIP级别不够，不能购买", buys[2]);
        // A new session that logs in again reads what the first session left on the server, here
        // money of 2000.
        Assert.Contains("m_MoneyLabel: 2000", Play(Then(Returning, "show")));
    }

    [Fact]
    public void TheMallOpensOnThePresentPageAndItsCloseGoesBackToTheMap()
    {
        // The present part's mall link opens the mall already on its present goods; the mall's
        // close then goes straight back to the world map, not to the activity window.
        string output = Play(Then(OnTheMap, "click Btn-HuoDong", "click Base/m_Camera/Panel-HuoDong/Btn-Part6", "wait 1",
            "click Part-Present/Btn-ToMall", "wait 1", "show", "click Panel-MallWindow/Btn-Close", "wait 3", "show"));
        string mall = After(output, "clicked Part-Present/Btn-ToMall");
        Assert.Contains("m_GoodsList1: VIP2礼包 80", mall);
        Assert.DoesNotContain("金币礼包", mall);       // the recommended page's
        string map = After(output, "clicked Panel-MallWindow/Btn-Close");
        Assert.DoesNotContain("/Panel-MallWindow", map);
        Assert.Contains("m_Label_MapName: 梦想小镇", map);
        Assert.Contains("[m_PosObj/level-1/m_Actor_Obj/m_Normal_Obj]", map);
    }

    [Fact]
    public void SoundAndLightSettingsAreKeptAcrossARestart()
    {
        // Each click flips its setting to 1; the second session clicks Sound once more, turning it
        // back to 0 while Light keeps its 1, so the values are read back from the file across
        // sessions.
        Play(Then(ToStartWindow, "click Panel-StartWindow/Btn-GameConfig", "click Panel-GameConfigWindow/Btn-Sound", "click Panel-GameConfigWindow/Btn-Light"));
        string prefs = Path.Combine(runDir, "persistent", "PlayerPrefs.txt");
        Assert.Contains("SoundKey\t1", File.ReadAllText(prefs));
        Assert.Contains("LightKey\t1", File.ReadAllText(prefs));
        Play(Then(ToStartWindow, "click Panel-StartWindow/Btn-GameConfig", "click Panel-GameConfigWindow/Btn-Sound"));
        Assert.Contains("SoundKey\t0", File.ReadAllText(prefs));
        Assert.Contains("LightKey\t1", File.ReadAllText(prefs));
    }

    [Fact]
    public void TheBbsIsNotOnThisPlatform()
    {
        // On this platform the BBS button only shows an info message instead of opening a board.
        string output = Play(Then(OnTheMap, "click Btn-BBS", "wait 1", "show"));
        Assert.Contains("m_InfoLabel: BBS Open 1", After(output, "clicked Btn-BBS"));
    }

    /// <summary>
    /// Picks normal mode, skips the mission intro and accepts it, leaving the player dressing for
    /// the first mission.
    /// </summary>
    static readonly string[] IntoTheFirstMission =
    {
        "wait 1", "click Btn-Normal", "wait 3", "click Panel-Mission/Btn-Skip", "wait 1", "click Panel-MissionConfirm/Btn-Accept", "wait 3",
    };

    [Fact]
    public void TheOutfitMemoryPutsTheLastOutfitOnAgainAfterARestart()
    {
        ((JArray)server.Seed["lady"]["clothes"]).Add(8001);     // a headdress, which the first mission doesn't dress
        // The first session dresses through the memory page and the headdress tab, then scores;
        // scoring saves the outfit in PlayerPrefs under the mission-and-lady key, with 8001 in the
        // last slot showing the added headdress.
        string first = Play(Then(Then(OnTheMap, "click Btn-Start"), Then(IntoTheFirstMission, "click m_Memory_0", "wait 1", "show",
            "click Panel-MemoryWindow/Btn-Close", "click m_TypeButtonList8", "wait 1", "click element-0", "wait 1", "click m_Mission_0/Btn-Score", "wait 12")));
        Assert.DoesNotContain("[m_Button_LastAvt]", first);        // nothing to remember yet
        string prefs = Path.Combine(runDir, "persistent", "PlayerPrefs.txt");
        Assert.Contains("LastAvt-Mission-1小美\t1001,0,2001,3001,0,0,6001,8001,", File.ReadAllText(prefs));

        // The second session logs in with the saved account and enters the mission from the map's
        // actor; the memory button now shows and puts back the same outfit, which scoring saves
        // unchanged.
        string again = Play(Then(Then(ToStartWindow, "click Panel-StartWindow/AccountBtn", "wait 5", "click m_Actor_Obj/m_Normal_Obj"),
            Then(IntoTheFirstMission, "click m_Memory_0", "wait 1", "show", "click m_Button_LastAvt", "wait 1", "click m_Mission_0/Btn-Score", "wait 12")));
        Assert.Contains("[m_Button_LastAvt]", again);
        Assert.Contains("LastAvt-Mission-1小美\t1001,0,2001,3001,0,0,6001,8001,", File.ReadAllText(prefs));
    }

    [Fact]
    public void TakingAPhotoHoldsTheWardrobeForFiveSeconds()
    {
        // Tab 7 opened during the photo shows the Panel-Take-Pic overlay and no dress; after the 5
        // s wait the same tab lists the dress again.
        string output = Play(Then(Then(OnTheMap, "click Btn-Start"), Then(IntoTheFirstMission,
            "click Btn-TakePic", "click m_TypeButtonList7", "wait 1", "show", "wait 5", "click m_TypeButtonList7", "wait 1", "show")));
        string[] tab = output.Split("clicked m_TypeButtonList7");     // the dress tab, during the photo and after it
        Assert.Contains("/Base/m_Camera/Panel-Take-Pic", tab[1]);
        Assert.DoesNotContain("m_Label_Name: 星空礼服", tab[1]);
        Assert.Contains("m_Label_Name: 星空礼服", tab[2]);
    }

    /// <summary>The game's objects that the platform SDK's callbacks reach, in this process, against the server stand-in.</summary>
    void Scene()
    {
        // Prefabs are cleared and the application root set first, then NetworkTests.Scene resets
        // the engine and builds the mask and prompt; Base with its camera follows, and the gems
        // are set to 50 so the gains below start from a known count.
        Prefabs.Reset();
        Application.root = AppContext.BaseDirectory;
        NetworkTests.Scene(server.Port);
        Prefabs.Make("Base", "Base; m_Camera=Camera; tag=UI");
        Singleton<PlayerHelper>.InStance().SetGem(50);
    }

    [Fact]
    public void OnlyAPaymentTheBillingConfirmsCreditsGemsAndTheVipLevel()
    {
        Scene();
        JObject got = null;
        // Without a billing confirmation the order returns result 1 and the gems stay at 50.
        ShareManager.GetInit().OnAskBuyGem("order-1", 3000, 3, 1, resp => got = resp);
        Assert.True(NetworkTests.RunUntil(() => got != null));
        Assert.Equal(1, (int)got["result"]);
        Assert.Equal(50, Singleton<PlayerHelper>.InStance().GetGem());

        server.Paid = true;     // the test's own call: the billing reported the payment
        got = null;
        // A new order id is used; with the payment confirmed, the same 3000 purchase adds 330 gems
        // (50 to 380) and sets VIP level 1.
        ShareManager.GetInit().OnAskBuyGem("order-2", 3000, 3, 1, resp => got = resp);
        Assert.True(NetworkTests.RunUntil(() => got != null));
        Assert.Equal(50 + 330, Singleton<PlayerHelper>.InStance().GetGem());
        Assert.Equal(1, Singleton<PlayerHelper>.InStance().mVipLev);
    }

    [Fact]
    public void AShareThePlatformReportsGivesGemsOnceADay()
    {
        server.Seed["player"]["shares"] = 1;      // a share rewarded on an earlier day
        server.Seed["player"]["sharelast"] = "2000-01-01";
        Scene();
        // The first reported share of a new day adds 5 gems, 50 to 55; the second, on the same
        // day, is waited on through the share count reaching 2 and leaves the gems at 55.
        ShareManager.GetInit().SendMessage("onShareSuccess", "shared");
        Assert.True(NetworkTests.RunUntil(() => Singleton<PlayerHelper>.InStance().GetGem() == 55));
        ShareManager.GetInit().SendMessage("onShareSuccess", "shared");
        Assert.True(NetworkTests.RunUntil(() => Singleton<PlayerHelper>.InStance().mShareCount == 2));
        Assert.Equal(55, Singleton<PlayerHelper>.InStance().GetGem());
    }

    [Fact]
    public void TheSharersAchievementIsGivenOnlyAfterAShare()
    {
        Scene();
        JObject got = null;
        AchieveHelper.InStance().OnAskAchievePrize(3, resp => got = resp);     // 分享达人: one share
        Assert.True(NetworkTests.RunUntil(() => got != null));
        // Before any share the prize is refused with result 1; after one share (gems 50 to 55) the
        // same request returns result 2.
        Assert.Equal(1, (int)got["result"]);
        ShareManager.GetInit().SendMessage("onShareSuccess", "shared");
        Assert.True(NetworkTests.RunUntil(() => Singleton<PlayerHelper>.InStance().GetGem() == 55));
        got = null;
        AchieveHelper.InStance().OnAskAchievePrize(3, resp => got = resp);
        Assert.True(NetworkTests.RunUntil(() => got != null));
        Assert.Equal(2, (int)got["result"]);
    }
}
