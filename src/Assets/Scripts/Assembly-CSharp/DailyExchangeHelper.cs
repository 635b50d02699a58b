/*
 * Runs the daily exchange. The detail request loads the exchange id, a done-today flag and two
 * cloth id lists. The exchange request sends the stored id and, on success, grants a material,
 * adds one of each theme cloth, removes one of each needed cloth and raises the completion event.
 * The detail request must come first so the id and lists match the server.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

internal class DailyExchangeHelper : Singleton<DailyExchangeHelper>
{
    public int mExchangeID;
    /// <summary>
    /// Starts true and returns to true on Clear; the detail reply overwrites it.
    /// </summary>
    public bool mbExChangeToday = true;
    public List<int> mExchangeTheme = new List<int>();
    public List<int> mExchangeNeed = new List<int>();

    public void Clear()
    {
        this.mExchangeID = 0;
        this.mbExChangeToday = true;
        this.mExchangeTheme.Clear();
        this.mExchangeNeed.Clear();
    }

    public void OnAskExchange(Action<JObject> cb)
    {
        CSAskDailyExchange data_obj = new CSAskDailyExchange {
            uid = Singleton<PlayerHelper>.InStance().mUID,
            theme = this.mExchangeID
        };
        UnityHttpHelper.InStance().Post(data_obj, 0x2710, delegate (JObject resp) {
            int result = (int) resp["result"];
            if (result == 2)
            {
                // Cleared before the grants below so the flag is false even if a later step
                // throws.
                this.mbExChangeToday = false;
                int count = (int) resp["stars"];
                Singleton<PlayerHelper>.InStance().AddMaterialToDepot(0x4c, count);
                for (int i = 0; i < this.mExchangeTheme.Count; i++)
                {
                    Singleton<AttrireDepotHelper>.InStance().AddCloth(this.mExchangeTheme[i], 1);
                }
                for (int j = 0; j < this.mExchangeNeed.Count; j++)
                {
                    // A count of -1 takes one of each required cloth out of the depot.
                    Singleton<AttrireDepotHelper>.InStance().AddCloth(this.mExchangeNeed[j], -1);
                }
                Singleton<GameEventDispatcher>.InStance().OnActiveEvent(EGameActionDefine.EACTION_DAILYEXCHANGE_COMPLETE, 0, 0);
            }
            else if (result == 0x21)
            {
                DebugLogManager.Log("兑换主题数据已过期");
            }
            if (cb != null)
            {
                cb(resp);
            }
        });
    }

    public void OnAskDailyExchangeDetail(Action<JObject> cb)
    {
        CSAskDailyExchangeTheme data_obj = new CSAskDailyExchangeTheme {
            uid = Singleton<PlayerHelper>.InStance().mUID
        };
        UnityHttpHelper.InStance().Post(data_obj, 0x2710, delegate (JObject resp) {
            int result = (int) resp["result"];
            if (result == 2)
            {
                // Emptied before refilling so the lists hold only the latest reply, not a mix with
                // the previous one.
                this.mExchangeTheme.Clear();
                this.mExchangeNeed.Clear();
                this.mExchangeID = (int) resp["id"];
                // The explicit bool cast needs "flag" to be a JSON boolean; a numeric token
                // throws.
                this.mbExChangeToday = (bool) resp["flag"];
                JArray themes = JArray.Parse(resp["theme"].ToString());
                for (int i = 0; i < themes.Count; i++)
                {
                    this.mExchangeTheme.Add(int.Parse(themes[i].ToString()));
                }
                JArray needs = JArray.Parse(resp["param"].ToString());
                for (int j = 0; j < needs.Count; j++)
                {
                    this.mExchangeNeed.Add(int.Parse(needs[j].ToString()));
                }
            }
            if (cb != null)
            {
                cb(resp);
            }
        });
    }
}
