/**
@class AttireDepotHelper
*/
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/**
@class AttireInst
*/
public class AttireInst
{
    public int nID;
    //编号
    public int nNum; //数量
    public int nNewFlag;
    //是否未查看
    public int nActiveFlag;
    //该物品激活标识
    public int nHasSaledNum;
    //已经卖出数量
    public int nPrize; //玩过的时候奖励数量

    //临时数据
    public bool isInSaleList; //是否已经在交易列表当中
    public bool isClick;

    public AttireInst()
    {
    }
}

/**
@class AttrireDepotHelper
@brief 跟换装类似的静态数据
*/
public class AttrireDepotHelper : Singleton<AttrireDepotHelper>
{
    public const int nMaxOverLapped = 999;
    /// <summary>
    /// Rows are indexed by part (id / 1000) and slots by id % 1000; Start fills rows 1 to 15 only,
    /// and Clear sets every row to null.
    /// </summary>
    public AttireInst[][] mClothDepot = new AttireInst[16][];
    /// <summary>
    /// Only OnAskClothDepotPromotion fills this list, and it clears the list first;
    /// FindClothPromotionInfo searches it linearly.
    /// </summary>
    public List<ClothProgmoCtx> mClothPromotion = new List<ClothProgmoCtx>();

    public AttrireDepotHelper()
    {
    }

    public AttireInst[] FindAttireTypeDepot(AttireTle.EAvtPart part)
    {
        return mClothDepot[(int) part];
    }

    /// <summary>
    /// IDs below 1000 return null without a lookup. An index past the end of a row, or a row left
    /// null by Clear, throws inside the try and is logged, and null is returned, so callers only
    /// need a null check.
    /// </summary>
    public AttireInst FindAttireInstByID(int id)
    {
        try
        {
            return id < 1000 ? null : mClothDepot[id / 1000][id % 1000];
        }
        catch (Exception ex)
        {
            DebugLogManager.Log(ex);
            return null;
        }
    }

    /// <summary>
    /// Returns the first entry with a matching ID, or null when none matches.
    /// </summary>
    public ClothProgmoCtx FindClothPromotionInfo(int id)
    {
        for (var index = 0; index < mClothPromotion.Count; ++index)
            if (mClothPromotion[index].id == id)
                return mClothPromotion[index];
        return null;
    }

    /// <summary>
    /// There is no range check: 3045 becomes part 3, and 17000 becomes 17, which may not be a named
    /// value of the enum.
    /// </summary>
    public AttireTle.EAvtPart FindAttireType(int id)
    {
        return (AttireTle.EAvtPart) (id / 1000);
    }

    public void SetClickState(int id, bool b)
    {
        var attireInstById = FindAttireInstByID(id);
        if (attireInstById == null)
            return;
        attireInstById.isClick = b;
    }

    public void InitializeClothDepot(JToken resp)
    {
        try
        {
            var ladiesAsset = new LadiesAsset();
            // Expects resp["info"] to be an array of objects with "id" and "num". Each known ID is
            // marked active with its count, and unknown IDs are skipped. A parse failure ends the
            // loop, but entries applied before it stay; nNewFlag is left as it was.
            var jarray = JArray.Parse(((object) resp["info"]).ToString());
            for (var index = 0; index < ((JContainer) jarray).Count; ++index)
            {
                ladiesAsset.id = int.Parse(((object) jarray[index]["id"]).ToString());
                ladiesAsset.num = int.Parse(((object) jarray[index]["num"]).ToString());
                var attireInstById = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(ladiesAsset.id);
                if (attireInstById == null)
                    continue;
                attireInstById.nID = ladiesAsset.id;
                attireInstById.nNum = ladiesAsset.num;
                attireInstById.nActiveFlag = 1;
            }
        }
        catch (Exception ex)
        {
            DebugLogManager.Log(ex);
        }
    }

    public void OnAskClothDepotPromotion(Action<JObject> cb)
    {
        var csAskClothTimeInfo = new CSAskClothTimeInfo();
        // Only result 2 rebuilds the promotion list; cb still gets the raw response for any
        // result.
        UnityHttpHelper.InStance().PostLit(csAskClothTimeInfo, 10000, resp =>
        {
            if ((int) resp["result"] == 2)
            {
                mClothPromotion.Clear();
                foreach (var keyValuePair in JObject.Parse(resp["info"].ToString()))
                {
                    var clothProgmoCtx = new ClothProgmoCtx();
                    clothProgmoCtx.id = int.Parse(keyValuePair.Value["id"].ToString());
                    clothProgmoCtx.ts = int.Parse(keyValuePair.Value["ts"].ToString());
                    clothProgmoCtx.num = int.Parse(keyValuePair.Value["num"].ToString());
                    clothProgmoCtx.mod = int.Parse(keyValuePair.Value["mod"].ToString());
                    // ts is taken as seconds remaining, so end is the local time when the
                    // promotion runs out; ts 3600 gives one hour from now.
                    clothProgmoCtx.end = DateTime.Now.AddSeconds(clothProgmoCtx.ts);
                    mClothPromotion.Add(clothProgmoCtx);
                }
            }

            if (cb == null)
                return;
            cb(resp);
        }, false);
    }

    public void OnAskBuyCloth(int cloth, int vip, Action<JObject> cb)
    {
        try
        {
            var csAskBuyDepotCloth = new CSAskBuyDepotCloth();
            csAskBuyDepotCloth.cloth = cloth;
            csAskBuyDepotCloth.vip = vip;
            UnityHttpHelper.InStance().Post(csAskBuyDepotCloth, 10000, resp =>
            {
                if ((int) resp["result"] == 2)
                {
                    var clothId = (int) resp["cloth"];
                    var newGem = (int) resp["gem"];
                    var newGold = (int) resp["gold"];
                    var money = Singleton<PlayerHelper>.InStance().GetMoney();
                    var gem = Singleton<PlayerHelper>.InStance().GetGem();
                    // Gem and gold are overwritten with the server's totals rather than adjusted
                    // locally.
                    Singleton<PlayerHelper>.InStance().SetGem(newGem);
                    Singleton<PlayerHelper>.InStance().SetMoney(newGold);
                    Singleton<PlayerHelper>.InStance().AddClothToDepot(clothId, 1);
                    // A non-zero vip marks that VIP gift as used, when the gift is found.
                    if (vip != 0)
                    {
                        var vipGift = Singleton<VipInfoHelper>.InStance().GetVipGift(vip);
                        if (vipGift != null)
                            vipGift.use = 1;
                    }

                    // If this cloth has a promotion, its counters are refreshed from resp["info"]
                    // and its end time is recomputed as in OnAskClothDepotPromotion.
                    var promotionInfo = FindClothPromotionInfo(cloth);
                    if (promotionInfo != null)
                    {
                        promotionInfo.ts = int.Parse(resp["info"]["ts"].ToString());
                        promotionInfo.num = int.Parse(resp["info"]["num"].ToString());
                        promotionInfo.mod = int.Parse(resp["info"]["mod"].ToString());
                        promotionInfo.end = DateTime.Now.AddSeconds(promotionInfo.ts);
                    }

                    var attireTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(cloth);
                    // The statistics event reports which currency the item's direct buy uses, gem
                    // or money; other types send no event.
                    switch ((EGameItemType) attireTle.nDBuyMoneyType)
                    {
                        case EGameItemType.EITEM_TYPE_GEM:
                            StatAgent.onEvent(4.ToString());
                            break;
                        case EGameItemType.EITEM_TYPE_MONEY:
                            StatAgent.onEvent(3.ToString());
                            break;
                    }
                }

                if (cb == null)
                    return;
                cb(resp);
            });
        }
        catch (Exception ex)
        {
            DebugLogManager.Log(ex);
        }
    }

    /// <summary>
    /// Marks the item as both seen and clicked.
    /// </summary>
    public void ClearAttireNewFlag(int id)
    {
        var attireInstById = FindAttireInstByID(id);
        if (attireInstById == null)
        {
            DebugLogManager.Log("无法查找到装扮实例,id:" + id);
        }
        else
        {
            attireInstById.nNewFlag = 0;
            attireInstById.isClick = true;
        }
    }

    public void AddCloth(int id, int num)
    {
        var attireInstById = FindAttireInstByID(id);
        if (attireInstById == null)
        {
            DebugLogManager.Log("无法查找到id:" + id + "的装扮实例数据");
        }
        else
        {
            // The first grant activates the slot and resets its counters, so an inactive slot
            // never keeps old counts; an inactive slot given 2 ends with nNum 2 and nNewFlag 1.
            if (attireInstById.nActiveFlag == 0)
            {
                attireInstById.nActiveFlag = 1;
                attireInstById.nNewFlag = 1;
                attireInstById.nID = id;
                attireInstById.nPrize = 0;
                attireInstById.isClick = false;
                attireInstById.nNum = 0;
            }

            attireInstById.nNum += num;
            // A zero or negative num still changes nNum but raises no new-cloth event.
            if (num <= 0)
                return;
            Singleton<GameEventDispatcher>.InStance().OnActiveEvent(
                EGameActionDefine.EACTION_EVENT_CLOTHDEPOT_NEWCLOTH, id, num);
        }
    }

    public void Start()
    {
        for (var part = 1; part < 16; ++part)
        {
            // Needs AttireTleHelper.Start to have run, since row sizes come from its template
            // rows. Each depot row is one slot longer than its template row and replaces the row
            // that AttireTleHelper.Start allocated.
            var length = Singleton<AttireTleHelper>.InStance().FindAttireTleLt((AttireTle.EAvtPart) part).Length + 1;
            mClothDepot[part] = new AttireInst[length];
            for (var slot = 0; slot < length; ++slot)
                mClothDepot[part][slot] = new AttireInst();
        }
    }

    public void Clear()
    {
        for (var index = 0; index < mClothDepot.Length; ++index) mClothDepot[index] = null;
    }
}
