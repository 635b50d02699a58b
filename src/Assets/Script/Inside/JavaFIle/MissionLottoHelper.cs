/*
 * Draws weighted random prizes from a client-side cache and reports each draw to the server, which
 * returns the final prize and the new gem total. Play picks one cached prize by type weight and
 * removes it from the cache. OnAskMissionLotto calls Play before posting, so the chosen prize
 * leaves the cache whatever the server answers. OnAskMissionLottoBatch sends every cached prize at
 * once and applies whatever prize list comes back. Clear empties the cache and resets the draw
 * counter.
 */
using UnityEngine;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

public class MissionLottoHelper : Singleton<MissionLottoHelper>
{
    public int[] mMissionLottoCostGem = new int[] { 0, 1, 5, 10, 20 };

    /// <summary>
    /// Count of successful single draws, sent as times with each request and raised only when the
    /// server answers 2.
    /// </summary>
    public int mLuckyTime = 0;
    public List<ItemDesc> mPrizesCache = new List<ItemDesc>();

    /// <summary>
    /// Relative weights per prize type; a larger weight makes that type more likely to be drawn.
    /// </summary>
    private const int mWeightForMaterial = 15;
    private const int mWeightForCloth = 2;
    private const int mWeightForMoney = 50;
    private const int mWeightForGem = 5;

    public void Clear()
    {
        mPrizesCache.Clear();
        mLuckyTime = 0;
    }

    public void OnAskMissionLotto(System.Action<JObject> cb)
    {
        ItemDesc item = Play();
        CSAskMissionSEvaLotto req = new CSAskMissionSEvaLotto();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        req.times = mLuckyTime;
        req.prize.type = item.type;
        req.prize.param = item.param;

        // On result 2 the server's prize overrides the locally drawn type and param before it is
        // added to the player.
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
            {
                int nResult = (int)resp["result"];
                if (nResult == 2)
                {
                    mLuckyTime++;

                    int gem = (int)resp["gems"];
                    item.type = (int)resp["prize"]["type"];
                    item.param = (int)resp["prize"]["param"];

                    Singleton<PlayerHelper>.InStance().SetGem(gem);
                    Singleton<PlayerHelper>.InStance().AddItem(item);
                }
                if (cb != null)
                {
                    cb(resp);
                }
            });
    }

    public void OnAskMissionLottoBatch(System.Action<JObject> cb)
    {
        CSAskMissionSEvaLottoBatch req = new CSAskMissionSEvaLottoBatch();

        for (int i = 0; i < mPrizesCache.Count; ++i)
        {
            req.types.Add(mPrizesCache[i].type);
            req.paramlist.Add(mPrizesCache[i].param);
        }

        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
            {
                int nResult = (int)resp["result"];
                if (nResult == 2)
                {
                    // The batch answer carries the gem total in a field named gold, and the gem
                    // count is set from it.
                    int gem = (int)resp["gold"];
                    Singleton<PlayerHelper>.InStance().SetGem(gem);

                    // One ItemDesc is reused for every prize; AddItem reads its fields at once and
                    // passes only their values on.
                    ItemDesc conv = new ItemDesc();

                    JArray arr = JArray.Parse(resp["prizes"].ToString());
                    for (int i = 0; i < arr.Count; ++i)
                    {
                        conv.type = int.Parse(arr[i]["type"].ToString());
                        conv.param = int.Parse(arr[i]["param"].ToString());

                        Singleton<PlayerHelper>.InStance().AddItem(conv);

                    }
                }
                if (cb != null)
                {
                    cb(resp);
                }
            });
    }

    /// <summary>
    /// Each cached prize gets a slot of weight times 100 on one line, and the random value chooses
    /// the slot it falls in. Example: money (50) then cloth (2) gives a total of 52, so chance lies
    /// in 0..5199; below 5000 picks money and 5000 to 5199 picks cloth.
    /// </summary>
    public ItemDesc Play()
    {
        int nTotalWeight = 0;

        for (int i = 0; i < mPrizesCache.Count; ++i)
        {
            nTotalWeight += GetPrizeTypeWeight((EGameItemType)mPrizesCache[i].type);
        }

        int chance = Randomy.RandomInt(0, nTotalWeight * 100);
        ItemDesc item = null;

        int index = 0;

        int nOffset = 0;

        for (int i = 0; i < mPrizesCache.Count; ++i)
        {
            item = new ItemDesc();

            int power = GetPrizeTypeWeight((EGameItemType)mPrizesCache[i].type);

            if (chance >= nOffset && chance < nOffset + power * 100)
            {
                item.type = mPrizesCache[i].type;
                item.param = mPrizesCache[i].param;

                index = i;

                break;
            }

            nOffset += power * 100;
        }

        // The drawn entry is removed so later draws choose among the prizes that are left.
        mPrizesCache.RemoveAt(index);

        return item;
    }

    /// <summary>
    /// Types not listed get weight 0, so Play never selects them.
    /// </summary>
    private int GetPrizeTypeWeight(EGameItemType type)
    {
        switch (type)
        {
            case EGameItemType.EITEM_TYPE_ATTIRE: { return mWeightForCloth; }
            case EGameItemType.EITEM_TYPE_GEM: { return mWeightForGem; }
            case EGameItemType.EITEM_TYPE_MATERIAL: { return mWeightForMaterial; }
            case EGameItemType.EITEM_TYPE_MONEY: { return mWeightForMoney; }

        }
        return 0;
    }
}
