/*
 * Holds the monthly attendance state sent by the server: the current day, a flag and the reward
 * list for each day. OnAskMonthlyAttendContent replaces the list and state on success.
 * OnAskAttendMonthyPrize claims today's reward, adds the item and the extra gems, and sets the
 * flag to 0. Each callback receives the raw response after any state update, whether or not it
 * succeeded.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class MonthlyAttendHelper : Singleton<MonthlyAttendHelper>
{
    /// <summary>
    /// Day index set to the server's days value plus one.
    /// </summary>
    public int mToday;
    /// <summary>
    /// Set from the server's flag value and reset to 0 after a successful claim.
    /// </summary>
    public int mFlag;

    public List<LadiesMonthlyAttendCtx> mAttendInfos = new List<LadiesMonthlyAttendCtx>();

    public void Clear()
    {
        mToday = 0;
        mFlag = 0;
        mAttendInfos.Clear();
    }

    public void OnAskMonthlyAttendContent(Action<JObject> cb)
    {
        CSAskMonthlyContent req = new CSAskMonthlyContent();

        UnityHttpHelper.InStance().PostLit(req, 10000, (JObject resp) =>
        {
            int nResult = (int)resp["result"];

            if (nResult == 2)
            {
                // The list is cleared only on success, so a failed request keeps the old entries.
                mAttendInfos.Clear();

                // Example: a server days value of 4 makes mToday 5.
                mToday = (int)resp["days"] + 1;

                mFlag = (int)resp["flag"];

                LadiesMonthlyAttendCtx ctx = null;

                JArray arr = JArray.Parse(resp["ctx"].ToString());
                for (int i = 0; i < arr.Count; ++i)
                {
                    ctx = new LadiesMonthlyAttendCtx();

                    ctx.days = (int)arr[i]["days"];
                    ctx.ptype = (int)arr[i]["ptype"];
                    ctx.param = (int)arr[i]["param"];
                    ctx.param1 = (int)arr[i]["param1"];
                    ctx.recost = (int)arr[i]["recost"];

                    mAttendInfos.Add(ctx);
                }
            }

            if (cb != null)
            {
                cb(resp);
            }
        }, false);
    }

    public void OnAskAttendMonthyPrize(Action<JObject> cb)
    {
        CSAskMonthlyAttend req = new CSAskMonthlyAttend();

        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            SCRetMontylyAttend data = new SCRetMontylyAttend();
            data.result = (int)resp["result"];
            if (data.result == 2)
            {
                data.day = (int)resp["day"];

                data.item.type = (int)resp["item"]["type"];
                data.item.param = (int)resp["item"]["param"];

                Singleton<PlayerHelper>.InStance().AddItem(data.item);

                int gem = (int)resp["vipgem"];
                // The vipgem amount is added on top of the current gem count rather than replacing
                // it.
                Singleton<PlayerHelper>.InStance().SetGem(Singleton<PlayerHelper>.InStance().GetGem() + gem);

                // reset flag: otherwise player can be prize more than once
                mFlag = 0;

				StatAgent.onEvent(((int)EStatisticsPoint.POINT_ATTEND_DAY).ToString());
            }
           
            if (cb != null)
            {
                cb(resp);
            }
        });
    }
}
