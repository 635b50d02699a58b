/*
 * Checks the table database end to end: a static initializer builds the database file, closes the
 * DBHelper singleton and starts it once, and the constructor asserts that start succeeded before
 * each test. Every test then reads through helper singletons that share this one started database,
 * so tests see one another's changes, such as the language row updated below.
 */
using System.IO;
using Xunit;

// The table database: made from src/StreamingAssets/etc.sql at first start, opened by DBHelper.Start, read by the helpers it starts.
public class DataTests
{
    /// <summary>
    /// A static readonly initializer runs once per type, before the first constructor, so the file
    /// is made and the database started only once for all tests in this class.
    /// </summary>
    static readonly bool started = StartOnce();

    static bool StartOnce()
    {
        GameFiles.MakeDatabase();
        // Closing first means Start always runs on a closed helper, even if something earlier
        // already opened the singleton.
        Singleton<DBHelper>.InStance().Close();
        return Singleton<DBHelper>.InStance().Start();
    }

    public DataTests()
    {
        // xUnit builds a new instance per test, so a failed start fails every test here rather
        // than only the first.
        Assert.True(started);
    }

    [Fact]
    public void StartOpensTheMadeFileAndFillsTheHelpers()
    {
        Assert.True(File.Exists(GameFiles.DatabaseFile));
        Assert.Equal("俏皮刘海", Singleton<AttireTleHelper>.InStance().FindAttireTle(1001).strName);
        Assert.NotNull(Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(1002));
        Assert.NotEqual(0, Singleton<MaterialTleHelper>.InStance().GetTleCollectionNum());
        Assert.Equal(3, Singleton<MaterialRecipeHelper>.InStance().FindMaterialRecipe(5).stuff);
        Assert.True(Singleton<MapHelper>.InStance().mMaxMap >= 2);
        // Comparing arrays checks order and keeps the repeated 3, so duplicate entries must
        // survive loading.
        Assert.Equal(new[] { 1, 2, 3, 3 }, Singleton<MissionHelper>.InStance().FindMissionTle(1).mStartTalk.ToArray());
        Assert.Equal(1001, Singleton<RecipeHelper>.InStance().FindRecipe(1001).nRewardItem);
        Assert.NotEmpty(Singleton<ShopHelper>.InStance().mShopBeautyFloorTles);
        Assert.NotEmpty(Singleton<DialogTextHelper>.InStance().FindDialogText(1).strText);
        Assert.Equal(7002u, Singleton<CompetitionThemeTleHelper>.InStance().FindCompetTheme(1).mCloths[7][1]);
        Assert.Equal("初出茅庐", Singleton<AchieveHelper>.InStance().FindAchieve(1).strAchieveName);
        Assert.NotEmpty(Singleton<EnlivenHelper>.InStance().mEnlivenPrizes);
        Assert.NotEmpty(Singleton<AdviseHelper>.InStance().FindAdvise(1).adFree);
        Assert.NotEmpty(Singleton<LanguageHelper>.InStance().FindLanguage(50000));
    }

    [Fact]
    public void ASimplifiedChineseSystemReadsTheSimplifiedColumn()
    {
        // The engine stand-in's system language is ChineseSimplified.
        Singleton<DBHelper>.InStance().GetTleDBHelper().ExeQuery("UPDATE language SET TW = '我的店舖' WHERE ID = 50120").Dispose();
        // Clear runs after the UPDATE so the next lookup is not served from what the helper held
        // before; the expected text differs from what was written to TW, proving another column is
        // read.
        Singleton<LanguageHelper>.InStance().Clear();
        Assert.Equal("我的店铺", Singleton<LanguageHelper>.InStance().FindLanguage(50120));
    }

    [Fact]
    public void UnknownGarmentIdsGiveNoGarment()
    {
        AttireTleHelper attires = Singleton<AttireTleHelper>.InStance();
        // Ids 0, 16001 and 1999 each return null rather than throwing.
        Assert.Null(attires.FindAttireTle(0));
        Assert.Null(attires.FindAttireTle(16001));
        Assert.Null(attires.FindAttireTle(1999));
        Assert.Equal(1, attires.FindAttireTle(1002).nPart);
    }

    [Fact]
    public void MissionPointsLeadFromMissionToMissionAndToTheNextMap()
    {
        MapHelper maps = Singleton<MapHelper>.InStance();
        Assert.Equal(6, GameData.MissionID_To_MissionPointID(4));
        // An unknown mission maps to point 0 instead of failing.
        Assert.Equal(0, GameData.MissionID_To_MissionPointID(99));
        // The first map's last point carries no mission (0) and leads to map 2.
        MissionPoint exit = maps.FindMapMissionPoint(maps.FindMissionMap(1).nLastPoint);
        Assert.Equal(0, exit.nMissionID);
        Assert.Equal(2, exit.nToWhere);
        Assert.Null(maps.FindMapMissionPoint(99));
    }

    [Fact]
    public void OnlyEvaluatedGarmentsScoreInAMission()
    {
        MissionHelper missions = Singleton<MissionHelper>.InStance();
        Assert.True(missions.MissionEvaluateClothScore(1, 7002) > missions.MissionEvaluateClothScore(1, 7001));
        // A garment the mission does not evaluate scores exactly 0.
        Assert.Equal(0, missions.MissionEvaluateClothScore(1, 1999));
    }

    [Fact]
    public void TheCatQuotesGradeSForHigherGrades()
    {
        string quote = Singleton<CatHelper>.InStance().CatQuote(EMissionEvaLV.EMISSIONEVA_LV_SSS);
        // Either quote is accepted, since the helper may return either one.
        Assert.Contains(quote, new[] { "喵~ 太完美了!", "喵~ 你就是时尚女王!" });
    }
}
