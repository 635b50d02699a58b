/*
 * Keeps business street templates read from the SQLite "street" table, along with the list of
 * street IDs the server reports as open, and sends explore requests for one or ten runs. Start
 * must run first because it creates both collections, and Clear sets them to null again. On a
 * successful explore the player's power is replaced by the server's value, each prize in the
 * response is added to the player, and an explore event carries the run count. Every request
 * passes the raw response to its callback whatever the result.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using Newtonsoft.Json.Linq;

/**
@class businessstreet
@brief 商业街探险是根据星级探险的json 处理
*/
public class BusinessStreetHelper : Singleton<BusinessStreetHelper>
{
    /// <summary>
    /// Equals the length of BusinssStreetTle.nGoods and the number of goods columns read in Start.
    /// </summary>
    public const int nBusinessStreetMaxGoods = 9;
    /// <summary>
    /// Keyed by street ID and filled in Start.
    /// </summary>
    private Dictionary<int, BusinssStreetTle> BusinessStreetCollection;
    public List<int> mOpenBusinessStreet;

    public BusinessStreetHelper()
    {
    }

    /// <summary>
    /// Unknown IDs give null instead of throwing.
    /// </summary>
    public BusinssStreetTle FindBusinessStreet(int id)
    {
        return BusinessStreetCollection.ContainsKey(id) ? BusinessStreetCollection[id] : null;
    }

    //初始化开放的商业街
    public void OnAskInitializeBusinessStreet(Action<JObject> cb)
    {
        var csData = new CSAskBStreetInfo();
        csData.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(csData, 10000, resp =>
        {
            var result = (int) resp["result"];
            // On failure the open list is left unchanged; the error is only logged before cb runs.
            if (result != 2)
            {
                UnityEngine.Debug.LogError("初始化商业街开放数据失败");
                if (cb == null)
                    return;
                cb(resp);
            }
            else
            {
                // The list is cleared and rebuilt from resp["street"], which is an array of plain
                // IDs.
                mOpenBusinessStreet.Clear();
                var jarray = JArray.Parse(resp["street"].ToString());
                for (var index = 0; index < ((JContainer) jarray).Count; ++index)
                {
                    var nid = int.Parse(jarray[index].ToString());
                    mOpenBusinessStreet.Add(nid);
                }

                if (cb == null)
                    return;
                cb(resp);
            }
        });
    }

    //探险
    public void OnAskExplorBusinessStreet(int street, Action<JObject> cb)
    {
        var csData = new CSAskBStreetShopping();
        csData.uid = Singleton<PlayerHelper>.InStance().mUID;
        csData.street = street;
        UnityHttpHelper.InStance().Post(csData, 10000, resp =>
        {
            var result = (int) resp["result"];
            if (result == 2)
            {
                var power = (int) resp["power"];
                Singleton<PlayerHelper>.InStance().mPower.SetValue(power);
                // One ItemDesc is reused, and its type and param are overwritten for each prize
                // entry before AddItem.
                var itemDesc = new ItemDesc();
                var jarray = JArray.Parse(resp["prize"].ToString());
                for (var index = 0; index < ((JContainer) jarray).Count; ++index)
                {
                    itemDesc.type = (int) jarray[index]["type"];
                    itemDesc.param = (int) jarray[index]["param"];
                    Singleton<PlayerHelper>.InStance().AddItem(itemDesc);
                }

                // The event count is 1 here, against 10 for the ten-run request.
                Singleton<GameEventDispatcher>.InStance().OnActiveEvent(
                    EGameActionDefine.EACTION_EVENT_BSTREET_EXPLORE, street, 1);
            }

            if (cb == null)
                return;
            cb(resp);
        });
    }

    //探险10次
    public void OnAskExplorBusinessSteetWithTen(int street, Action<JObject> cb)
    {
        var csData = new CSAskBStreetTenShopping();
        csData.street = street;
        UnityHttpHelper.InStance().Post(csData, 10000, resp =>
        {
            var result = (int) resp["result"];
            if (result == 2)
            {
                var power = (int) resp["power"];
                Singleton<PlayerHelper>.InStance().SetPower(power);
                var itemDesc = new ItemDesc();
                var jarray = JArray.Parse(resp["prize"].ToString());
                for (var index = 0; index < ((JContainer) jarray).Count; ++index)
                {
                    itemDesc.type = (int) jarray[index]["type"];
                    itemDesc.param = (int) jarray[index]["param"];
                    Singleton<PlayerHelper>.InStance().AddItem(itemDesc);
                }

                // Same event as the single explore, but with a count of 10.
                Singleton<GameEventDispatcher>.InStance().OnActiveEvent(
                    EGameActionDefine.EACTION_EVENT_BSTREET_EXPLORE, street, 10);
            }

            if (cb == null)
                return;
            cb(resp);
        });
    }

    public void Start()
    {
        BusinessStreetCollection = new Dictionary<int, BusinssStreetTle>();
        mOpenBusinessStreet = new List<int>();
        var database = Singleton<DBHelper>.InStance().GetTleDBHelper();
        // Columns are read by position: 0 is the ID, 1 the power, 2 the description text ID, and 3
        // to 11 the nine goods.
        var sqliteDataReader = database.ReadTable("street");
        var nLanguageID = 0;
        BusinssStreetTle businssStreetTle = null;
        while (sqliteDataReader.Read())
        {
            businssStreetTle = new BusinssStreetTle();
            var nID = sqliteDataReader.GetInt32(0);
            businssStreetTle.nID = nID;
            businssStreetTle.nPower = sqliteDataReader.GetInt32(1);
            nLanguageID = sqliteDataReader.GetInt32(2);
            businssStreetTle.strDesc = Singleton<LanguageHelper>.InStance().FindLanguage(nLanguageID);
            businssStreetTle.nGoods[0] = sqliteDataReader.GetInt32(3);
            businssStreetTle.nGoods[1] = sqliteDataReader.GetInt32(4);
            businssStreetTle.nGoods[2] = sqliteDataReader.GetInt32(5);
            businssStreetTle.nGoods[3] = sqliteDataReader.GetInt32(6);
            businssStreetTle.nGoods[4] = sqliteDataReader.GetInt32(7);
            businssStreetTle.nGoods[5] = sqliteDataReader.GetInt32(8);
            businssStreetTle.nGoods[6] = sqliteDataReader.GetInt32(9);
            businssStreetTle.nGoods[7] = sqliteDataReader.GetInt32(10);
            businssStreetTle.nGoods[8] = sqliteDataReader.GetInt32(11);
            // A repeated street ID makes Dictionary.Add throw, which ends the load.
            BusinessStreetCollection.Add(businssStreetTle.nID, businssStreetTle);
        }

        sqliteDataReader.Dispose();
    }

    public void Clear()
    {
        // The dictionary is emptied before the reference is dropped.
        if (BusinessStreetCollection != null)
            BusinessStreetCollection.Clear();
        BusinessStreetCollection = null;
        mOpenBusinessStreet = null;
    }

    /// <summary>
    /// Holds one row of the street table; nGoods keeps the nine goods columns in table order.
    /// </summary>
    public class BusinssStreetTle
    {
        public int nID;
        public int nPower;
        public string strDesc = string.Empty;
        public int[] nGoods = new int[9];
    }
}
