/*
 * Opens the SQLite content file and starts every table loader in a fixed order. Each loader reads
 * through the connection returned by GetTleDBHelper, so that connection is only usable between
 * Start and Close. Start logs any exception and returns false; loaders started before the failure
 * keep their data, and later ones never start. Close shuts the connection and clears a wider set
 * of helpers than Start starts.
 */
using System;
using System.IO;
using UnityEngine;

public class DBHelper : Singleton<DBHelper>
{
    private SqliteHelper mSqliteTleHelper;

    public SqliteHelper GetTleDBHelper()
    {
        return this.mSqliteTleHelper;
    }

    public bool Start()
    {
        bool flag;
        try
        {
            // The connection must open before the loaders below, since each of them calls
            // GetTleDBHelper during its own Start.
            this.mSqliteTleHelper = new SqliteHelper();
            string path = string.Empty;
            path = this.ConvertPlatformPath("etc.unity3d");
            // Builds a Mono.Data.Sqlite connection string from the platform-specific file path.
            this.mSqliteTleHelper.Start("URI=file:" + path);
            Singleton<GameEventDispatcher>.InStance().Start();
            Randomy.Seed();
            // LanguageHelper has to be ready before DialogTextHelper, whose Start resolves each
            // line's text through FindLanguage.
            Singleton<LanguageHelper>.InStance().Start();
            Singleton<AttireTleHelper>.InStance().Start();
            Singleton<AttrireDepotHelper>.InStance().Start();
            Singleton<MaterialTleHelper>.InStance().Start();
            Singleton<MaterialRecipeHelper>.InStance().Start();
            Singleton<MapHelper>.InStance().Start();
            Singleton<MissionHelper>.InStance().Start();
            Singleton<RecipeHelper>.InStance().Start();
            Singleton<ShopHelper>.InStance().Start();
            Singleton<MissionOrderTleHelper>.InStance().Start();
            Singleton<BusinessStreetHelper>.InStance().Start();
            Singleton<DialogTextHelper>.InStance().Start();
            Singleton<CatHelper>.InStance().Start();
            Singleton<CompetitionThemeTleHelper>.InStance().Start();
            Singleton<SuitHornorHelper>.InStance().Start();
            Singleton<AchieveHelper>.InStance().Start();
            Singleton<EnlivenHelper>.InStance().Start();
            Singleton<AdviseHelper>.InStance().Start();
            flag = true;
        }
        catch (Exception exception)
        {
            // Any failing loader ends the whole sequence here, and the caller only sees false.
            DebugLogManager.Log(exception);
            flag = false;
        }
        return flag;
    }

    public void Close()
    {
        if (this.mSqliteTleHelper != null)
        {
            this.mSqliteTleHelper.Close();
            this.mSqliteTleHelper = null;
        }
        Singleton<AchieveHelper>.InStance().Clear();
        Singleton<AttireSaleMonitor>.InStance().Clear();
        Singleton<AttireTleHelper>.InStance().Clear();
        Singleton<AttrireDepotHelper>.InStance().Clear();
        Singleton<CatHelper>.InStance().Clear();
        Singleton<CompetitionThemeTleHelper>.InStance().Clear();
        Singleton<DailyAttendHelper>.InStance().Clear();
        Singleton<DailyExchangeHelper>.InStance().Clear();
        Singleton<DialogTextHelper>.InStance().Clear();
        Singleton<EnlivenHelper>.InStance().Clear();
        Singleton<GameEventDispatcher>.InStance().Clear();
        Singleton<HeartArenaHelper>.InStance().Clear();
        Singleton<InvestContentHelper>.InStance().Clear();
        Singleton<LanguageHelper>.InStance().Clear();
        Singleton<MagicRoomHelper>.InStance().Clear();
        Singleton<MapHelper>.InStance().Clear();
        Singleton<MaterialDepotHelper>.InStance().Clear();
        Singleton<MaterialTleHelper>.InStance().Clear();
        Singleton<MissionGiftHelper>.InStance().Clear();
        Singleton<MissionHelper>.InStance().Clear();
        Singleton<MissionLottoHelper>.InStance().Clear();
        Singleton<MonthlyAttendHelper>.InStance().Clear();
        Singleton<PlayerMissionHelper>.InStance().Clear();
        Singleton<RecipeHelper>.InStance().Clear();
        Singleton<ShopHelper>.InStance().Clear();
        Singleton<StoreHelper>.InStance().Clear();
        Singleton<SuitHornorHelper>.InStance().Clear();
        // CoilBankHelper.Clear sets every claim flag to 1 rather than 0.
        Singleton<CoilBankHelper>.InStance().Clear();
    }

    /// <summary>
    /// Picks the folder for the database file by platform. For example, on Android "etc.unity3d"
    /// becomes persistentDataPath + "/etc.unity3d", while the Windows player joins with a
    /// backslash.
    /// </summary>
    private string ConvertPlatformPath(string db)
    {
        string str = null;
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
                str = Application.persistentDataPath + @"\" + db;
                break;

            case RuntimePlatform.IPhonePlayer:
                str = Application.temporaryCachePath + "/" + db;
                break;

            // No path is assigned on this platform, so the method returns null.
            case RuntimePlatform.WindowsWebPlayer:
                break;

            case RuntimePlatform.WindowsEditor:
                str = Application.persistentDataPath + "/" + db;
                break;

            case RuntimePlatform.Android:
                str = Application.persistentDataPath + "/" + db;
                break;

            default:
                str = Application.streamingAssetsPath + "/Res/" + db;
                break;
        }
        return str;
    }

    /// <summary>
    /// If the file is absent from persistentDataPath, copies it out of the Android package's assets
    /// through a jar URL.
    /// </summary>
    private void CopyDB(string strDbName)
    {
        try
        {
            string path = Application.persistentDataPath + "/" + strDbName;
            if (!File.Exists(path))
            {
                WWW www = new WWW("jar:file://" + Application.dataPath + "!/assets/" + strDbName);
                // Spins on isDone, so the call does not return until the read finishes.
                while (!www.isDone)
                {
                }
                File.WriteAllBytes(path, www.bytes);
            }
        }
        catch (Exception exception)
        {
            // Errors are only logged; the caller gets no sign that the copy failed.
            Debug.Log("MemoryErr_" + exception.ToString());
        }
    }
}
