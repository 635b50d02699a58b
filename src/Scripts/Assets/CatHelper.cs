/*
 * Reads cat quote text IDs from the "catquote" table into one list per evaluation level. CatQuote
 * picks a random ID from a level's list and turns it into text through LanguageHelper.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;

/**
@class CatHelper
@brief 猫咪管理
*/
public class CatHelper : Singleton<CatHelper>
{
    private List<int>[] mCatQuotes;

    public CatHelper()
    {
    }

    public string CatQuote(EMissionEvaLV lv)
    {
        // Levels above S are clamped to S, so higher ratings share its quotes.
        if (lv >= EMissionEvaLV.EMISSIONEVA_LV_S)
            lv = EMissionEvaLV.EMISSIONEVA_LV_S;
        var lastIndex = mCatQuotes[(int) lv].Count - 1;
        var pick = Randomy.RandomInt(0, lastIndex);
        var langTle = Singleton<LanguageHelper>.InStance().FindLanguage(mCatQuotes[(int) lv][pick]);
        return langTle;
    }

    public void Start()
    {
        mCatQuotes = new List<int>[8];
        for (var index = 0; index < 8; ++index) mCatQuotes[index] = new List<int>();
        var sqliteDataReader = Singleton<DBHelper>.InStance().GetTleDBHelper().ReadTable("catquote");
        var level = 0;
        var nLanguageID = 0;
        while (sqliteDataReader.Read())
        {
            level = sqliteDataReader.GetInt32(0);
            nLanguageID = sqliteDataReader.GetInt32(1);
            // The level column indexes the eight lists directly, so a value outside 0 to 7 throws
            // here.
            mCatQuotes[level].Add(nLanguageID);
        }

        sqliteDataReader.Dispose();
    }

    public void Clear()
    {
        mCatQuotes = null;
    }
}
