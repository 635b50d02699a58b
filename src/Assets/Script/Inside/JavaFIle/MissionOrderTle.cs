/*
 * Loads the mission_order table into a dictionary of order templates whose text fields are
 * resolved through the language helper when loaded. Start builds the dictionary and must run
 * before FindOrderTle. Clear sets it to null again.
 */
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;

public class MissionOrderTleHelper : Singleton<MissionOrderTleHelper>
{
    private Dictionary<int, MissionOrderTle> mOrderTleCollection;

    public MissionOrderTleHelper()
    {
    }

    /// <summary>
    /// Returns null when the order id was not loaded.
    /// </summary>
    public MissionOrderTle FindOrderTle(int nOrderID)
    {
        if (mOrderTleCollection.ContainsKey(nOrderID))
        {
            return mOrderTleCollection[nOrderID];
        }

        return null;
    }

    public void Start()
    {
        mOrderTleCollection = new Dictionary<int, MissionOrderTle>();

        SqliteHelper helper = Singleton<DBHelper>.InStance().GetTleDBHelper();
        SqliteDataReader reader = helper.ReadTable("mission_order");

        int nColumnID = 0;

        // Columns are read by position: 0 is the order id, and columns 1 to 4 are language keys
        // for name, description, failure text and success text.
        while (reader.Read())
        {
            MissionOrderTle oitem = new MissionOrderTle();

            oitem.nOrderID = reader.GetInt32(0);

            nColumnID = reader.GetInt32(1);
            oitem.strName = Singleton<LanguageHelper>.InStance().FindLanguage(nColumnID);

            nColumnID = reader.GetInt32(2);
            oitem.strDesc = Singleton<LanguageHelper>.InStance().FindLanguage(nColumnID);

            nColumnID = reader.GetInt32(3);
            oitem.strFailed = Singleton<LanguageHelper>.InStance().FindLanguage(nColumnID);

            nColumnID = reader.GetInt32(4);
            oitem.strOk = Singleton<LanguageHelper>.InStance().FindLanguage(nColumnID);

            // Dictionary.Add throws if two rows share an order id.
            mOrderTleCollection.Add(oitem.nOrderID, oitem);
        }

        reader.Dispose();
    }

    public void Clear()
    {
        if (mOrderTleCollection != null)
        {
            mOrderTleCollection.Clear();
            mOrderTleCollection = null;
        }
    }
}

/// <summary>
/// Holds the already translated strings for one order; the fields stay empty strings until Start
/// fills them.
/// </summary>
public class MissionOrderTle
{
    public int nOrderID;
    public string strName     = string.Empty;
    public string strDesc     = string.Empty;
    public string strFailed   = string.Empty;
    public string strOk       = string.Empty;
}
