/*
 * Holds the clothing-room background catalogue received from the server, which backgrounds the
 * player owns, and the background in use. Initialize rebuilds the catalogue from a server
 * response. Buying and switching send requests and, on result 2, update ownership and the in-use
 * ID; a purchase also sets the player's gold and gem from the server's totals.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class ClothRoomBG
{
    public int nID;
    public int res;
    public string strName = string.Empty;
    public int type;
    public int num;
    public int days;
    /// <summary>
    /// Set to 1 once the player owns the background, either by Initialize or by a purchase.
    /// </summary>
    public int nHas;
    /// <summary>
    /// Counted in seconds: after a purchase it is days * 86400, so 7 days gives 604800.
    /// </summary>
    public int ts;

    public ClothRoomBG()
    {
    }
}

public class ClothRoomBGHelper : Singleton<ClothRoomBGHelper>
{
    /// <summary>
    /// ID of the background in use; Initialize, a purchase and a switch all set it.
    /// </summary>
    public int mDefaultBg;

    public Dictionary<int, ClothRoomBG> mClothRoomBgs = new Dictionary<int, ClothRoomBG>();

    public ClothRoomBGHelper()
    {
    }

    public void Initialize(JToken resp)
    {
        // Clears first, so each call replaces the whole catalogue; a repeated id in ctx makes Add
        // throw.
        mClothRoomBgs.Clear();
        mDefaultBg = (int) resp["use"];
        var jobject = JObject.Parse(resp["ctx"].ToString());
        foreach (var keyValuePair in jobject)
        {
            // Each value in resp["ctx"] is an object with id, name text ID, type, res, num and
            // day.
            var entry = JObject.Parse(keyValuePair.Value.ToString());
            var clothRoomBg = new ClothRoomBG();
            clothRoomBg.nID = int.Parse(entry["id"].ToString());
            var nLanguageID = int.Parse(entry["name"].ToString());
            clothRoomBg.strName = Singleton<LanguageHelper>.InStance().FindLanguage(nLanguageID);
            clothRoomBg.type = int.Parse(entry["type"].ToString());
            clothRoomBg.res = int.Parse(entry["res"].ToString());
            clothRoomBg.num = int.Parse(entry["num"].ToString());
            clothRoomBg.days = int.Parse(entry["day"].ToString());
            mClothRoomBgs.Add(clothRoomBg.nID, clothRoomBg);
        }

        // resp["bglist"] lists owned backgrounds with their ts; IDs missing from the catalogue are
        // only logged.
        var jarray = JArray.Parse(resp["bglist"].ToString());
        for (var index = 0; index < ((JContainer) jarray).Count; ++index)
        {
            var id = int.Parse(jarray[index]["id"].ToString());
            if (mClothRoomBgs.ContainsKey(id))
            {
                mClothRoomBgs[id].nHas = 1;
                mClothRoomBgs[id].ts = int.Parse(jarray[index]["ts"].ToString());
            }
            else
            {
                DebugLogManager.Log("无法查找到初始化指定换装背景图,id:" + id);
            }
        }
    }

    public ClothRoomBG FindClothRoomBG(int id)
    {
        return mClothRoomBgs.ContainsKey(id) ? mClothRoomBgs[id] : null;
    }

    //购买
    public void OnAskBuyClothRoomBG(int id, Action<JObject> cb)
    {
        var csData = new CSAskBuyClothRoomBG();
        csData.id = id;
        UnityHttpHelper.InStance().Post(csData, 10000, resp =>
        {
            var result = (int) resp["result"];
            if (result == 2)
            {
                var bgId = (int) resp["id"];
                var gold = (int) resp["gold"];
                var gem = (int) resp["gem"];
                var clothRoomBgById = FindClothRoomBG(bgId);
                if (clothRoomBgById != null)
                {
                    clothRoomBgById.nHas = 1;
                    clothRoomBgById.ts = clothRoomBgById.days * 3600 * 24;
                }
                else
                {
                    DebugLogManager.Log("无法查找到指定背景图,id:" + id);
                }

                // The bought background becomes the one in use even when it is not in the
                // catalogue.
                mDefaultBg = bgId;
                StatAgent.onEvent(45.ToString());
                // These statistics use the difference between the current amount and the server's
                // new total, so they must run before SetMoney and SetGem; 500 gold falling to 300
                // reports 200.
                if (Singleton<PlayerHelper>.InStance().GetMoney() - gold > 0)
                    StatAgent.onEvent(46.ToString(), null,
                        Singleton<PlayerHelper>.InStance().GetMoney() - gold);
                if (Singleton<PlayerHelper>.InStance().GetGem() - gem > 0)
                    StatAgent.onEvent(47.ToString(), null, Singleton<PlayerHelper>.InStance().GetGem() - gem);
                Singleton<PlayerHelper>.InStance().SetMoney(gold);
                Singleton<PlayerHelper>.InStance().SetGem(gem);
            }

            if (cb == null)
                return;
            cb(resp);
        });
    }

    public void OnAskModifyClothRoomBG(int id, Action<JObject> cb)
    {
        var csData = new CSAskModifyClothRoomBG();
        csData.id = id;
        UnityHttpHelper.InStance().Post(csData, 10000, resp =>
        {
            // On result 2 the in-use ID comes from the server's answer, not from the argument.
            if ((int) resp["result"] == 2)
                mDefaultBg = (int) resp["id"];
            if (cb == null)
                return;
            cb(resp);
        });
    }
}
