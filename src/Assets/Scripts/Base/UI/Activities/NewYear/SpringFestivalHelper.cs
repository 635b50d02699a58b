/*
 * Holds the spring festival state: the squib costs, the suits offered, keyed by id, and the cloth
 * ids already exchanged. The init request fills all of these. Firing one squib or all squibs
 * shares OnSquibFired, and an exchange updates the cost material and the prize cloth. The server
 * sends totals, and the code turns each total into an amount to add by subtracting what the depot
 * holds now. Every request passes the raw reply to cb whatever its result.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

// 春节活动: 放鞭炮, 兑换套装
public class SpringFestivalHelper : Singleton<SpringFestivalHelper>
{
    public int mFireOneSquibCostGem;        // 放一个鞭炮消耗的宝石
    public int mFrieAllSquibCostGem;        // 全部放完消耗的宝石
    public Dictionary<int, SpringFestSuit> mSpringPrizeCtx = new Dictionary<int, SpringFestSuit>();
    public List<int> mSpringExchanged = new List<int>();    // 已经兑换的服装

    public void OnAskSpringFestInitialize(Action<JObject> cb)
    {
        CSAskSpringInitialize req = new CSAskSpringInitialize();
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            // The result is read as text and parsed, so a value that is not an integer throws
            // FormatException.
            int result = int.Parse(resp["result"].ToString());
            if (result == 2)
            {
                mFireOneSquibCostGem = int.Parse(resp["ocost"].ToString());
                mFrieAllSquibCostGem = int.Parse(resp["acost"].ToString());

                // Like the other tables, this is cleared only after a reply with result 2, so a
                // failed init leaves the earlier data in place.
                mSpringPrizeCtx.Clear();
                JArray prize = JArray.Parse(resp["prize"].ToString());
                for (int i = 0; i < prize.Count; i++)
                {
                    SpringFestSuit suit = new SpringFestSuit();
                    suit.id = int.Parse(prize[i]["id"].ToString());
                    suit.name = prize[i]["name"].ToString();
                    JArray cloth = JArray.Parse(prize[i]["cloth"].ToString());
                    JArray cost = JArray.Parse(prize[i]["cost"].ToString());
                    // The arrays are sized from the reply, so the cloth and cost arrays of a suit
                    // can differ in length.
                    suit.cloth = new int[cloth.Count];
                    suit.cost = new int[cost.Count];
                    for (int j = 0; j < cloth.Count; j++)
                    {
                        suit.cloth[j] = int.Parse(cloth[j].ToString());
                    }
                    for (int j = 0; j < cost.Count; j++)
                    {
                        suit.cost[j] = int.Parse(cost[j].ToString());
                    }
                    // A repeated suit id throws on Add.
                    mSpringPrizeCtx.Add(suit.id, suit);
                }

                mSpringExchanged.Clear();
                JArray rec = JArray.Parse(resp["rec"].ToString());
                for (int i = 0; i < rec.Count; i++)
                {
                    // Rebuilt from "rec" on each init, and exchanges made later append to it.
                    mSpringExchanged.Add(int.Parse(rec[i].ToString()));
                }
            }
            if (cb != null)
            {
                cb(resp);
            }
        });
    }

    /// <summary>
    /// Firing one squib and firing all squibs differ only in the request type; both replies go
    /// through OnSquibFired before cb.
    /// </summary>
    public void OnAskFireOneSquib(Action<JObject> cb)
    {
        CSAskSpringFireOneSquib req = new CSAskSpringFireOneSquib();
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            OnSquibFired(resp);
            if (cb != null)
            {
                cb(resp);
            }
        });
    }

    public void OnAskFireAllSquib(Action<JObject> cb)
    {
        CSAskSpringFireAllSquib req = new CSAskSpringFireAllSquib();
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            OnSquibFired(resp);
            if (cb != null)
            {
                cb(resp);
            }
        });
    }

    // 放鞭炮的结果: 剩余宝石, 获得的材料及其现有总数
    private void OnSquibFired(JObject resp)
    {
        // Any result other than 2 changes nothing locally, but cb still receives the reply.
        int result = int.Parse(resp["result"].ToString());
        if (result != 2)
        {
            return;
        }
        // The gem count is set to the total in the reply, not reduced by the cost here.
        Singleton<PlayerHelper>.InStance().SetGem(int.Parse(resp["gem"].ToString()));
        SetMaterialNum(int.Parse(resp["item"].ToString()), int.Parse(resp["total"].ToString()));
    }

    // 兑换套装中的一件服装
    public void OnAskExchangeSpringPrize(int suit, int cloth, Action<JObject> cb)
    {
        CSAskSpringExchangePrize req = new CSAskSpringExchangePrize();
        req.suit = suit;
        req.cloth = cloth;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            int result = int.Parse(resp["result"].ToString());
            if (result == 2)
            {
                // costid is the material that was paid, and costhas is how many of it remain.
                SetMaterialNum(int.Parse(resp["costid"].ToString()), int.Parse(resp["costhas"].ToString()));

                int prizeID = int.Parse(resp["prizeid"].ToString());
                int prizeHas = int.Parse(resp["prizeHas"].ToString());
                AttireInst inst = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(prizeID);
                // A missing or inactive instance counts as holding 0.
                int nHas = (inst == null || inst.nActiveFlag == 0) ? 0 : inst.nNum;
                // For example, if the server reports prizeHas 2 and the depot shows 1, then 1 is
                // added; with no instance, 2 are added.
                Singleton<PlayerHelper>.InStance().AddClothToDepot(prizeID, prizeHas - nHas);

                // The prize cloth id is recorded as exchanged right after its count is updated.
                mSpringExchanged.Add(prizeID);
            }
            if (cb != null)
            {
                cb(resp);
            }
        });
    }

    /// <summary>
    /// Turns a total into a change; for example, with 5 in the depot, a total of 8 adds 3, and a
    /// total of 2 passes -3.
    /// </summary>
    private void SetMaterialNum(int id, int num)
    {
        LadiesAsset asset = Singleton<MaterialDepotHelper>.InStance().FindMaterial(id);
        int nHas = (asset == null) ? 0 : asset.num;
        Singleton<PlayerHelper>.InStance().AddMaterialToDepot(id, num - nHas);
    }
}
