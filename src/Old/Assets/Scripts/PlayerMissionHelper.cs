/*
 * Keeps the client's record of map mission scores, bought mission tips, the three-slot daily sale
 * mission and shop orders. InitializeMapMissionContent rebuilds scores and tip flags from one JSON
 * response. It also overwrites mission material lists, forwards the same response to the outpost
 * and level chest helpers, and then marks scored maps and points active. Each OnAsk method posts a
 * request and changes local state only when the result is OK, then passes the raw reply to the
 * callback if one was given. The daily mission reply registers the sale listener that later
 * advances the daily progress counters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

public class PlayerMissionHelper : Singleton<PlayerMissionHelper>
{
  /// <summary>
  /// Best known score per mission ID, keyed by the same id that the MissionStatus value holds.
  /// </summary>
  public Dictionary<int, MissionStatus> mMapMissionStatus = new Dictionary<int, MissionStatus>();

  /// <summary>
  /// Tip purchase flags per mission ID: goldAd or gemAd is set to 1 once that kind of tip is known
  /// to be bought, and entries are created on first need.
  /// </summary>
  public Dictionary<int, MissionTipStatus> mMissionTipStatus = new Dictionary<int, MissionTipStatus>();

  public int mDailyMissionID;

  public int mDailyPrizeGem;

  /// <summary>
  /// Becomes 1 after a successful prize claim; otherwise it comes from the daily content reply.
  /// </summary>
  public int mDailyIsGetPrize;

  /// <summary>
  /// The three daily slots are parallel arrays indexed 0..2: item ID, count needed and current
  /// progress; an item ID of 0 is skipped by the sale listener.
  /// </summary>
  public int[] mDailyItemID = new int[3];

  public int[] mDailyItemNeed = new int[3];

  public int[] mDailyStatus = new int[3];

  /// <summary>
  /// Order IDs from the server with zero entries dropped; a finished order is removed by matching
  /// its ID.
  /// </summary>
  public List<int> mOrders = new List<int>();

  public void Clear()
  {
    mMapMissionStatus.Clear();
    mMissionTipStatus.Clear();

    mDailyMissionID = 0;

    for (int i = 0; i < 3; i++)
    {
      mDailyItemID[i] = 0;
      mDailyItemNeed[i] = 0;
      mDailyStatus[i] = 0;
    }

    mDailyPrizeGem = 0;

    mDailyIsGetPrize = 0;

    mOrders.Clear();
  }

  public void InitializeMapMissionContent(JToken resp)
  {
    // Only the score map is cleared here, and tip entries are merged into the existing dictionary,
    // so earlier tip flags stay unless Clear ran first.
    mMapMissionStatus.Clear();

    // A repeated id inside "info" makes Dictionary.Add throw.
    JArray marr = JArray.Parse(resp["info"].ToString());
    for (int i = 0; i < marr.Count; i++)
    {
      MissionStatus ms = new MissionStatus();
      ms.id = (int)marr[i]["id"];
      ms.score = (int)marr[i]["score"];

      mMapMissionStatus.Add(ms.id, ms);
    }

    // "tgold" and "tgem" list mission IDs; an ID in both lists ends up as one entry with both
    // flags set.
    JArray gltarr = JArray.Parse(resp["tgold"].ToString());
    for (int i = 0; i < gltarr.Count; i++)
    {
      int mid = int.Parse(gltarr[i].ToString());

      MissionTipStatus mts = FindMapMissionTipStatus(mid);
      if (mts == null)
      {
        mts = new MissionTipStatus();
        mMissionTipStatus.Add(mid, mts);
      }
      mts.goldAd = 1;
    }

    JArray emjarr = JArray.Parse(resp["tgem"].ToString());
    for (int i = 0; i < emjarr.Count; i++)
    {
      int mid = int.Parse(emjarr[i].ToString());

      MissionTipStatus mts = FindMapMissionTipStatus(mid);
      if (mts == null)
      {
        mts = new MissionTipStatus();
        mMissionTipStatus.Add(mid, mts);
      }
      mts.gemAd = 1;
    }

    // "mat" is a flat array of pairs, a mission ID then its material string, so [5, s1, 7, s2]
    // gives two pairs; i moves past both items before the lookup, so skipping an unknown mission
    // keeps the pairing aligned.
    JArray jarr = JArray.Parse(resp["mat"].ToString());
    for (int i = 0; i < jarr.Count; )
    {
      int mid = int.Parse(jarr[i].ToString());
      ++i;

      string mstr = jarr[i].ToString();
      ++i;

      MissionHelper.MissionTle tle = Singleton<MissionHelper>.InStance().FindMissionTle(mid);
      if (tle == null) continue;

      // Overwrites the template's materials through the ref argument.
      Common.UnserializeDotString(mstr, ref tle.materials);
    }

    Singleton<OutpostHelper>.InStance().Initialzie(resp);

    Singleton<LevelChestHelper>.InStance().Initialize(resp);

    // Every scored mission activates its point and map; nPassEva is only incremented here, so a
    // map with three scored missions, one rated F, gains 2.
    foreach (KeyValuePair<int, MissionStatus> child in mMapMissionStatus)
    {
      MissionPoint mp = Singleton<MapHelper>.InStance().FindMapMissionPoint(child.Value.id);

      MissionMap mm = Singleton<MapHelper>.InStance().FindMissionMap(mp.nMap);
      mm.isActive = 1;

      mp.isActive = 1;

      EMissionEvaLV evaLV = Common.MissionEvaLvByScore(child.Value.score);
      if (evaLV > EMissionEvaLV.EMISSIONEVA_LV_F)
      {
        mm.nPassEva++;
      }
    }
  }

  /// <summary>
  /// mod 1 marks the gold tip and mod 2 the gem tip; any other mod is only logged. Money and gems
  /// are replaced with the server's totals rather than adjusted.
  /// </summary>
  public void OnAskBuyMissionTip(int mission, int mod, Action<JObject> cb)
  {
    CSAskMissionBuyTip cs = new CSAskMissionBuyTip();
    cs.mission = mission;
    cs.mod = mod;

    UnityHttpHelper.InStance().Post(cs, 10000, delegate(JObject resp)
    {
      int rs = (int)resp["result"];
      if (rs == (int)ECSResultState.ECS_RESULT_OK)
      {
        int mimssionID = int.Parse(resp["mission"].ToString());
        int gold = (int)resp["gold"];
        int gem = (int)resp["gem"];
        Singleton<PlayerHelper>.InStance().SetMoney(gold);
        Singleton<PlayerHelper>.InStance().SetGem(gem);

        MissionTipStatus mts = FindMapMissionTipStatus(mission);
        if (mts == null)
        {
          mts = new MissionTipStatus();
          mts.id = mimssionID;
          mMissionTipStatus.Add(mts.id, mts);
        }
        if (mod == 1)
        {
          mts.goldAd = 1;
        }
        else if (mod == 2)
        {
          mts.gemAd = 1;
        }
        else
        {
          DebugLogManager.Log("请求购买任务建议mod错误,形参:" + mod);
        }
      }

      if (cb != null)
      {
        cb(resp);
      }
    });
  }

  public void OnAskFinishMapMission(int point, int score, Action<JObject> cb)
  {
    // An unknown point logs and returns without posting, so the callback is never invoked.
    MissionPoint missionpt = Singleton<MapHelper>.InStance().FindMapMissionPoint(point);
    if (missionpt == null)
    {
      DebugLogManager.Log("未知的地图任务点. point:" + point);
      return;
    }

    CSAskUpdateMissionScore cs = new CSAskUpdateMissionScore();

    cs.uid = Singleton<PlayerHelper>.InStance().mUID;

    cs.mission = missionpt.nMissionID;
    cs.score = score;

    // The fail or finish stat is sent before the request, based only on the local rating of the
    // submitted score.
    EMissionEvaLV eva = Common.MissionEvaLvByScore(score);
    if (eva == EMissionEvaLV.EMISSIONEVA_LV_F)
    {
      StatAgent.failLevel(missionpt.nMissionID.ToString());
    }
    else
    {
      StatAgent.finishLevel(missionpt.nMissionID.ToString());
    }

    UnityHttpHelper.InStance().Post(cs, 10000, delegate(JObject resp)
    {
      int rs = (int)resp["result"];
      if (rs == (int)ECSResultState.ECS_RESULT_OK)
      {
        int power = (int)resp["power"];
        Singleton<PlayerHelper>.InStance().SetPower(power);

        ItemDesc gift = new ItemDesc();
        JArray jgift = JArray.Parse(resp["gift"].ToString());
        int nMaterialCount = 0;
        // Each gift is added to the player's items; material gifts are counted for one stat event
        // after the loop, and each money gift sends its own stat event.
        for (int i = 0; i < jgift.Count; i++)
        {
          gift.type = (int)jgift[i]["type"];
          gift.param = (int)jgift[i]["param"];
          Singleton<PlayerHelper>.InStance().AddItem(gift);

          switch ((EGameItemType)gift.type)
          {
            case EGameItemType.EITEM_TYPE_MATERIAL:
              nMaterialCount++;
            break;
            case EGameItemType.EITEM_TYPE_MONEY:
              string q = string.Format("mission_gold_{0}", missionpt.nMissionID);
              StatAgent.onEvent(((int)EStatMiscName.EMNAME_GOLD_QUERY).ToString(), null, gift.GetHLex());
              break;
          }
        }

        // The lotto prize cache is emptied and refilled from "prize" on every successful finish.
        Singleton<MissionLottoHelper>.InStance().Clear();
        JArray jarlotto = JArray.Parse(resp["prize"].ToString());
        for (int i = 0; i < jarlotto.Count; i++)
        {
          ItemDesc lotgift = new ItemDesc();
          lotgift.type = (int)jarlotto[i]["type"];
          lotgift.param = (int)jarlotto[i]["param"];
          Singleton<MissionLottoHelper>.InStance().mPrizesCache.Add(lotgift);
        }

        if (nMaterialCount > 0)
        {
          StatAgent.onEvent(((int)EStatMiscName.EMNAME_MATERIALBACK).ToString(), null, nMaterialCount);
        }

        // Keeps the best score: a stored 80 and a new 60 leave 80, and a first finish starts from
        // 0. The finish event still carries the submitted score, not the best one.
        MissionStatus ms = FindMapMissionStatus(missionpt.nMissionID);
        if (ms == null)
        {
          ms = new MissionStatus();
          ms.id = missionpt.nMissionID;
          ms.score = 0;
          mMapMissionStatus.Add(ms.id, ms);
        }

        if (ms.score < score)
        {
          ms.score = score;
        }

        Singleton<GameEventDispatcher>.InStance()
          .OnActiveEvent(EGameActionDefine.EACTION_EVENT_MAPMISSION_FINISH, missionpt.nMissionID, score);
      }

      if (cb != null)
      {
        cb(resp);
      }
    });
  }

  /// <summary>
  /// Returns null when the mission has no recorded score.
  /// </summary>
  public MissionStatus FindMapMissionStatus(int mission)
  {
    if (mMapMissionStatus.ContainsKey(mission))
      return mMapMissionStatus[mission];
    
    return null;
  }

  /// <summary>
  /// Returns null when no tip has been recorded for the mission.
  /// </summary>
  public MissionTipStatus FindMapMissionTipStatus(int mission)
  {
    if (mMissionTipStatus.ContainsKey(mission))
      return mMissionTipStatus[mission];

    return null;
  }

  public void OnAskDailySaleMissionContent(Action<JObject> cb)
  {
    CSAskShopDailyMission cs = new CSAskShopDailyMission();

    cs.uid = Singleton<PlayerHelper>.InStance().mUID;

    UnityHttpHelper.InStance().Post(cs, 10000, delegate(JObject resp)
    {
      int rs = (int)resp["result"];
      if (rs == (int)ECSResultState.ECS_RESULT_OK)
      {
        this.mDailyMissionID = (int)resp["id"];

        Singleton<GameEventDispatcher>.InStance()
          .RegisterEvent(EGameActionDefine.EACTION_EVENT_NPCSHOP_ITEMSALED, OnMonitorClothSaleForDailyMission);

        // Exactly three entries are read from each of "item", "num" and "status"; the listener
        // above is registered again on every successful reply.
        for (int i = 0; i < 3; i ++)
        {
          this.mDailyItemID[i] =(int) resp["item"][i];
          this.mDailyItemNeed[i] =(int) resp["num"][i];

          this.mDailyStatus[i] = (int)resp["status"][i];
        }

        mDailyPrizeGem = (int)resp["gem"];

        this.mDailyIsGetPrize = (int)resp["prize"];
      }

      if (cb != null)
      {
        cb(resp);
      }
    });
  }

  /// <summary>
  /// Adds val to the first slot whose item ID equals param, capped at that slot's need: need 5,
  /// progress 4 and val 3 give 5. Only the first matching slot changes.
  /// </summary>
  public void OnMonitorClothSaleForDailyMission(int param, int val)
  {
    for (int i = 0; i < this.mDailyItemID.Length; i ++)
    {
      if (this.mDailyItemID[i] == 0) continue;

      if (param != this.mDailyItemID[i]) continue;

      this.mDailyStatus[i] = this.mDailyStatus[i] + val;

      if (this.mDailyStatus[i] > this.mDailyItemNeed[i])
      {
        this.mDailyStatus[i] = this.mDailyItemNeed[i];
      }

      break;
    }
  }

  public void OnAskDailySaleMissionPrize(Action<JObject> cb)
  {
    CSAskShopDailyMissionPrize cs = new CSAskShopDailyMissionPrize();

    cs.uid = Singleton<PlayerHelper>.InStance().mUID;

    UnityHttpHelper.InStance().Post(cs, 10000, delegate(JObject resp)
    {
      int rs = (int)resp["result"];
      if (rs == (int)ECSResultState.ECS_RESULT_OK)
      {
        this.mDailyIsGetPrize = 1;
        
        int gem = (int)resp["gem"];
        int oriGem = Singleton<PlayerHelper>.InStance().GetGem();

        // The reward is added to the current gem balance, unlike the tip purchase, which sets the
        // total.
        Singleton<PlayerHelper>.InStance().SetGem(oriGem + gem);

        Singleton<GameEventDispatcher>.InStance()
          .OnActiveEvent(EGameActionDefine.EACTION_EVENT_DAILYSALEMISSION_COMPLETE, 0, 0);
      }
      
      if (cb != null)
      {
        cb(resp);
      }
    });
  }

  public void OnAskOrderMissionContent(Action<JObject> cb)
  {
    CSAskShopOrderMissionInit cs = new CSAskShopOrderMissionInit();

    cs.uid = Singleton<PlayerHelper>.InStance().mUID;

    UnityHttpHelper.InStance().Post(cs, 10000, delegate(JObject resp)
    {
      int rs = (int)resp["result"];
      if (rs == (int)ECSResultState.ECS_RESULT_OK)
      {
        int order = 0;
        // The list is replaced only on an OK reply.
        mOrders.Clear();

        JArray jarr = JArray.Parse(resp["orders"].ToString());
        for (int i = 0; i < jarr.Count; i++)
        {
          order = (int)jarr[i];
          if (order == 0) continue;

          mOrders.Add(order);
        }
      }

      if (cb != null)
      {
        cb(resp);
      }

    });
  }

  public void OnAskFinishOrdersMission(int order, int cloth, Action<JObject> cb)
  {
    CSAskFinishShopOrderMission cs = new CSAskFinishShopOrderMission();

    cs.uid = Singleton<PlayerHelper>.InStance().mUID;

    cs.order = order;
    cs.cloth = cloth;

    UnityHttpHelper.InStance().Post(cs, 10000, delegate(JObject resp)
    {
      int rs = (int)resp["result"];
      if (rs == (int)ECSResultState.ECS_RESULT_OK)
      {
        // The returned cloth ID takes one cloth out of the depot. Rewards and the completion event
        // happen only when flag is non-zero, but the order is removed from mOrders in either case.
        int rorder = (int)resp["order"];
        int flag = (int)resp["flag"];
        List<ItemDesc> gold = resp["gold"].ToObject<List<ItemDesc>>();
        int costCloth = (int)resp["cloth"];

        if (costCloth != 0)
        {
          Singleton<AttrireDepotHelper>.InStance().AddCloth(costCloth, -1);
        }

        if (flag != 0)
        {
          gold.ForEach(Singleton<PlayerHelper>.InStance().AddItem);

          Singleton<GameEventDispatcher>.InStance()
            .OnActiveEvent(EGameActionDefine.EACTION_EVENT_ORDERMISSION_COMPLETE, rorder, 0);
        }

        for (int i = 0; i < mOrders.Count; i++)
        {
          if (mOrders[i] == rorder)
          {
            mOrders.RemoveAt(i);
            break;
          }
        }
      }

      if (cb != null)
      {
        cb(resp);
      }
    });
  }

  /// <summary>
  /// A missing point gives NONE, and a point with no recorded score is rated as a score of 0.
  /// </summary>
  public EMissionEvaLV FindMapMissionCompleteStatus(int nPointID)
  {
    MissionPoint mp = Singleton<MapHelper>.InStance().FindMapMissionPoint(nPointID);
    if (mp == null) return EMissionEvaLV.EMISSIONEVA_LV_NONE;

    int largetScore = 0;
    if (mMapMissionStatus.ContainsKey(mp.nMissionID))
    {
      MissionStatus ms = mMapMissionStatus[mp.nMissionID];
      largetScore = ms.score;
    }

    EMissionEvaLV eva = Common.MissionEvaLvByScore(largetScore);

    return eva;
  }
}
