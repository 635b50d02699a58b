/*
 * Tracks the online gift schedule from the server: the current session id, the seconds left on the
 * countdown and the gifts with their prize lists. OnAskOnlineGiftInitialize rebuilds all of this
 * on success. OnAskOnlineGiftPrize claims one gift, moves the session to the server's next id and
 * adds each returned prize to the player. Both pass the raw response to the callback afterwards.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class OnlineGift
{
    public int id;
    public int time;
    public List<ItemDesc> prize = new List<ItemDesc>();
}

public class OnlineGiftHelper : Singleton<OnlineGiftHelper>
{
    public int mOnlineGiftSession;

    // 在线有礼, 倒计时剩余的时间
    public int mOnlineLeftTime;

    public List<OnlineGift> mOnlineGifts = new List<OnlineGift>();

    /// <summary>
    /// Linear scan that returns the first gift whose id matches, or null when none does.
    /// </summary>
    public OnlineGift FindOnlineGift(int id)
    {
        for (int i = 0; i < mOnlineGifts.Count; ++i)
        {
            if (mOnlineGifts[i].id == id)
            {
                return mOnlineGifts[i];
            }
        }

        return null;
    }

    public void OnAskOnlineGiftInitialize(Action<JObject> cb)
    {
        CSAskOnlineGiftInit req = new CSAskOnlineGiftInit();

        UnityHttpHelper.InStance().PostLit(req, 10000, (JObject resp) =>
            {
                int nResult = int.Parse(resp["result"].ToString());
                if (nResult == 2)
                {
                    // The gift list is cleared and both counters are set to 0 before parsing, so
                    // the old schedule is fully replaced.
                    mOnlineGifts.Clear();

                    mOnlineGiftSession = 0;
                    mOnlineLeftTime = 0;

                    mOnlineGiftSession = int.Parse(resp["id"].ToString());
                    mOnlineLeftTime = int.Parse(resp["time"].ToString());

                    OnlineGift gift = null;

                    // Each gift element carries id, time and a prize array of type/param pairs,
                    // parsed into a new OnlineGift.
                    JArray arr = JArray.Parse(resp["gift"].ToString());
                    for (int i = 0; i < arr.Count; ++i)
                    {
                        gift = new OnlineGift();

                        gift.id = int.Parse(arr[i]["id"].ToString());
                        gift.time = int.Parse(arr[i]["time"].ToString());

                        ItemDesc item = null;

                        JArray i_arr = JArray.Parse(arr[i]["prize"].ToString());
                        for (int j = 0; j < i_arr.Count; ++j)
                        {
                            item = new ItemDesc();

                            item.type = int.Parse(i_arr[j]["type"].ToString());
                            item.param = int.Parse(i_arr[j]["param"].ToString());

                            gift.prize.Add(item);
                        }

                        mOnlineGifts.Add(gift);
                    }
                }

                if (cb != null)
                {
                    cb(resp);
                }
            }, false);
    }

    public void OnAskOnlineGiftPrize(int id, Action<JObject> cb)
    {
        CSAskOnlineGiftPrize req = new CSAskOnlineGiftPrize();
        req.id = id;

        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
            {
                int nResult = int.Parse(resp["result"].ToString());
                if (nResult == 2)
                {
                    // The session moves to the id sent back as next, which becomes the gift the
                    // client offers next.
                    mOnlineGiftSession = int.Parse(resp["next"].ToString());

                    // One ItemDesc is reused for each prize because AddItem reads its type and
                    // param straight away.
                    ItemDesc item = new ItemDesc();
                    JArray arr = JArray.Parse(resp["prize"].ToString());
                    for (int j = 0; j < arr.Count; ++j)
                    {
                        item.type = int.Parse(arr[j]["type"].ToString());
                        item.param = int.Parse(arr[j]["param"].ToString());

                        Singleton<PlayerHelper>.InStance().AddItem(item);
                    }
                }

                if (cb != null)
                {
                    cb(resp);
                }
            });
    }
}
