/*
 * Keeps the client copy of the Valentine event state and fills it from two server requests. On
 * result 2, OnAskValentineInit clears and rebuilds the exchange prizes, the exchanged IDs, the
 * total paid, the pay-gift tiers and the claimed-gift history. On success,
 * OnAskGetValentinePayGift records the claimed ID and adds each returned item to the player. Both
 * pass every response, success or not, to the optional callback, so callers do their own result
 * check and UI update.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

// 情人节活动: 玫瑰兑换, 累计充值礼包
public class ValentineHelper : Singleton<ValentineHelper>
{
    /// <summary>
    /// Filled from the "pay" field and meant to be compared with ValentinePayGift.pay, which uses
    /// the same unit.
    /// </summary>
    public int mValentinePayRMB;                // 活动期间累计充值(分)
    public int mPinkRoseToday;                  // 今天获得的粉色玫瑰
    public int mBlueRoseToday;                  // 今天获得的蓝色玫瑰
    public Dictionary<int, ValentinePrize> mValentinePrizes = new Dictionary<int, ValentinePrize>();
    public List<int> mValentineExchanged = new List<int>();
    public Dictionary<int, ValentinePayGift> mValenPayGift = new Dictionary<int, ValentinePayGift>();
    public List<int> mPayGiftHistory = new List<int>();    // 已经领取的充值礼包

    public void OnAskValentineInit(Action<JObject> cb)
    {
        CSAskValentineInit req = new CSAskValentineInit();
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            // Every field is parsed from its string form, so int.Parse throws if a value is not an
            // integer string.
            int result = int.Parse(resp["result"].ToString());
            if (result == 2)
            {
                // Each collection is cleared just before its refill, so a repeated init replaces
                // the data rather than duplicating it. On failure, the old data stays.
                mValentinePrizes.Clear();
                JArray prizes = JArray.Parse(resp["prizes"].ToString());
                for (int i = 0; i < prizes.Count; i++)
                {
                    ValentinePrize prize = new ValentinePrize();
                    prize.id = int.Parse(prizes[i]["id"].ToString());
                    prize.prize = int.Parse(prizes[i]["prize"].ToString());
                    prize.costid = int.Parse(prizes[i]["costid"].ToString());
                    prize.cost = int.Parse(prizes[i]["cost"].ToString());
                    // Keyed by prize id; a duplicate id in one response makes Dictionary.Add
                    // throw, and then the callback is not reached.
                    mValentinePrizes.Add(prize.id, prize);
                }

                mValentineExchanged.Clear();
                JArray rec = JArray.Parse(resp["rec"].ToString());
                for (int i = 0; i < rec.Count; i++)
                {
                    mValentineExchanged.Add(int.Parse(rec[i].ToString()));
                }

                mValentinePayRMB = int.Parse(resp["pay"].ToString());

                mValenPayGift.Clear();
                JArray gifts = JArray.Parse(resp["gifts"].ToString());
                for (int i = 0; i < gifts.Count; i++)
                {
                    ValentinePayGift gift = new ValentinePayGift();
                    gift.id = int.Parse(gifts[i]["id"].ToString());
                    gift.pay = int.Parse(gifts[i]["pay"].ToString());
                    // Each tier's items come from its nested "gift" array. Two entries there give
                    // two ItemDesc in that tier.
                    JArray items = JArray.Parse(gifts[i]["gift"].ToString());
                    for (int j = 0; j < items.Count; j++)
                    {
                        ItemDesc item = new ItemDesc();
                        item.type = int.Parse(items[j]["type"].ToString());
                        item.param = int.Parse(items[j]["param"].ToString());
                        gift.gift.Add(item);
                    }
                    mValenPayGift.Add(gift.id, gift);
                }

                mPayGiftHistory.Clear();
                JArray his = JArray.Parse(resp["his"].ToString());
                for (int i = 0; i < his.Count; i++)
                {
                    mPayGiftHistory.Add(int.Parse(his[i].ToString()));
                }
            }
            // The callback runs on success and on failure, after any state update.
            if (cb != null)
            {
                cb(resp);
            }
        });
    }

    // 领取累计充值礼包
    public void OnAskGetValentinePayGift(int id, Action<JObject> cb)
    {
        CSAskValentinePayGift req = new CSAskValentinePayGift();
        req.id = id;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            int result = int.Parse(resp["result"].ToString());
            if (result == 2)
            {
                // The claimed id is taken from the response, not from the request argument, before
                // the items are granted.
                mPayGiftHistory.Add(int.Parse(resp["id"].ToString()));
                JArray prize = JArray.Parse(resp["prize"].ToString());
                for (int i = 0; i < prize.Count; i++)
                {
                    ItemDesc item = new ItemDesc();
                    item.type = int.Parse(prize[i]["type"].ToString());
                    item.param = int.Parse(prize[i]["param"].ToString());
                    // Items are added to the player locally from the response data.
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
