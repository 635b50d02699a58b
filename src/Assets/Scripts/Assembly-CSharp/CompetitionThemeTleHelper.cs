/*
 * Loads the "competition" table once at Start into a dictionary keyed by theme id, and
 * FindCompetTheme looks themes up from it. DBHelper.Start calls Start while the content database
 * is open. Clear drops the dictionary, so calling FindCompetTheme before Start or after Clear
 * throws a null reference.
 */
using System;
using System.Collections.Generic;

public class CompetitionThemeTleHelper : Singleton<CompetitionThemeTleHelper>
{
    private Dictionary<uint, CompetitionThemeDetail> mCompetThemeDetails;
    /// <summary>
    /// These match the 5 slots per part and the 3 session prizes allocated by
    /// CompetitionThemeDetail.
    /// </summary>
    public const int nCompThemeMaxClothInPart = 5;
    public const int nCompThemeMaxSession = 3;

    public CompetitionThemeDetail FindCompetTheme(uint id)
    {
        // Unknown ids return null instead of throwing.
        if (!this.mCompetThemeDetails.ContainsKey(id))
        {
            return null;
        }
        return this.mCompetThemeDetails[id];
    }

    public void Start()
    {
        this.mCompetThemeDetails = new Dictionary<uint, CompetitionThemeDetail>();
        SqliteHelper tleDBHelper = Singleton<DBHelper>.InStance().GetTleDBHelper();
        Mono.Data.Sqlite.SqliteDataReader reader = tleDBHelper.ReadTable("competition");
        CompetitionThemeDetail item = null;
        string clothText = string.Empty;
        string valText = string.Empty;
        string[] parts = null;
        while (reader.Read())
        {
            item = new CompetitionThemeDetail();
            item.mThemeID = (uint) reader.GetInt32(0);
            item.mThemeName = reader.GetString(1);
            clothText = reader.GetString(2);
            // Empty pieces are dropped, so "3,,5," yields the two ids 3 and 5.
            parts = clothText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            item.mTalk = new uint[parts.Length];
            for (int j = 0; j < parts.Length; j++)
            {
                item.mTalk[j] = Convert.ToUInt32(parts[j]);
            }
            item.mSessionPrize[0] = (uint) reader.GetInt32(3);
            item.mSessionPrize[1] = (uint) reader.GetInt32(4);
            item.mSessionPrize[2] = (uint) reader.GetInt32(5);
            item.mBackImg = (uint) reader.GetInt32(6);
            item.mBackImgBundle = reader.GetString(7);
            // n walks the column pairs, so part k reads columns 8+2(k-1) and the one after; parts
            // 1 to 15 cover columns 8 to 37, and part 0 is never filled.
            int n = 8;
            for (int k = 1; k < 0x10; k++)
            {
                clothText = reader.GetString(n);
                n++;
                valText = reader.GetString(n);
                n++;
                parts = clothText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string[] valParts = valText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // More than 5 entries in a list throws IndexOutOfRange, and fewer leave the
                // remaining slots at 0.
                for (int m = 0; m < parts.Length; m++)
                {
                    item.mCloths[k][m] = Convert.ToUInt32(parts[m]);
                }
                for (int v = 0; v < valParts.Length; v++)
                {
                    item.mClothVal[k][v] = Convert.ToUInt32(valParts[v]);
                }
            }
            // A repeated theme id throws here and aborts the rest of the load.
            this.mCompetThemeDetails.Add(item.mThemeID, item);
        }
        reader.Dispose();
    }

    public void Clear()
    {
        if (this.mCompetThemeDetails != null)
        {
            this.mCompetThemeDetails.Clear();
        }
        this.mCompetThemeDetails = null;
    }
}
