/*
 * Tracks daily sign-in state. The info request stores today's sign value, a bitmask of signed days
 * and the prize table. The sign request grants the reward by item type, sends a stat event chosen
 * by the stored sign value, and then sets that value to -1. The info request should run first,
 * because the stat choice depends on the sign value it stored.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class DailyAttendHelper : Singleton<DailyAttendHelper>
{
    public int mRequstDailyAttendFlag;
    public int mHasAttendToday;
    public int mDailyFlag;
    public List<DailyAttendPrize> mAttendCtx = new List<DailyAttendPrize>();

    public void Clear()
    {
    }

    public int isDayAttend(int day)
    {
        // Tests bit 'day' of the flag. For flag 5 (binary 101), day 2 gives 4 & 5 = 4, which is
        // nonzero and so signed, and day 1 gives 0.
        int num = (int) Math.Pow(2.0, (double) day);
        return (this.mDailyFlag & num);
    }

    public void OnAskDailyAttendInfo(Action<JObject> cb)
    {
        CSAskDailyAttendInfo data_obj = new CSAskDailyAttendInfo {
            uid = Singleton<PlayerHelper>.InStance().mUID
        };
        UnityHttpHelper.InStance().PostLit(data_obj, 0x2710, delegate (JObject resp) {
            int result = (int) resp["result"];
            if (result == 2)
            {
                this.mHasAttendToday = (int) resp["sign"];
                this.mDailyFlag = (int) resp["flag"];
                DailyAttendPrize item = null;
                JArray prizes = JArray.Parse(resp["prizes"].ToString());
                for (int i = 0; i < prizes.Count; i++)
                {
                    item = new DailyAttendPrize();
                    item.days = int.Parse(prizes[i]["days"].ToString());
                    item.type = int.Parse(prizes[i]["type"].ToString());
                    item.num = int.Parse(prizes[i]["num"].ToString());
                    // Each info reply appends to the list without clearing it, so repeated
                    // requests accumulate entries.
                    this.mAttendCtx.Add(item);
                }
            }
            if (cb != null)
            {
                cb(resp);
            }
        }, false);
    }

    public void OnAskAttend(Action<JObject> cb)
    {
        CSAskSignDailyAttend data_obj = new CSAskSignDailyAttend {
            uid = Singleton<PlayerHelper>.InStance().mUID
        };
        UnityHttpHelper.InStance().Post(data_obj, 0x2710, delegate (JObject resp) {
            int result = (int) resp["result"];
            if (result == 2)
            {
                int type = (int) resp["type"];
                int count = (int) resp["num"];
                // Gem and money are added to the current totals here, unlike the other helpers,
                // which overwrite them; any other item type changes nothing locally.
                switch (((EGameItemType) type))
                {
                    case EGameItemType.EITEM_TYPE_GEM:
                        Singleton<PlayerHelper>.InStance().SetGem(Singleton<PlayerHelper>.InStance().GetGem() + count);
                        break;

                    case EGameItemType.EITEM_TYPE_MONEY:
                        Singleton<PlayerHelper>.InStance().SetMoney(Singleton<PlayerHelper>.InStance().GetMoney() + count);
                        break;

                    case EGameItemType.EITEM_TYPE_ATTIRE:
                        // The reply's num is passed as the first argument, with 1 as the second.
                        Singleton<PlayerHelper>.InStance().AddClothToDepot(count, 1);
                        break;
                }
                // Only stored values 0 to 6 send a stat event; any other value sends none.
                switch (this.mHasAttendToday)
                {
                    case 0:
                        StatAgent.onEvent(2.ToString());
                        break;

                    case 1:
                        StatAgent.onEvent(0x49.ToString());
                        break;

                    case 2:
                        StatAgent.onEvent(0x4a.ToString());
                        break;

                    case 3:
                        StatAgent.onEvent(0x4b.ToString());
                        break;

                    case 4:
                        StatAgent.onEvent(0x4c.ToString());
                        break;

                    case 5:
                        StatAgent.onEvent(0x4d.ToString());
                        break;

                    case 6:
                        StatAgent.onEvent(0x4e.ToString());
                        break;
                }
                // After a successful sign the value is -1, so a second sign without a fresh info
                // request sends no stat event.
                this.mHasAttendToday = -1;
            }
            if (cb != null)
            {
                cb(resp);
            }
        });
    }
}
