/*
 * Tracks the three magic room activities and sends their requests to the server. Each activity has
 * a daily free count, a roll time and a maximum, and a per-id cost table sits alongside them.
 * OnAskMagicRoomInitialize fills all three groups and rebuilds mCostInfo. OnAskMi, OnAskMeng and
 * OnAskHuan each store the new roll time, charge the returned cost against the local balance, add
 * the won items, send a paid or free stat event and raise a completion game event. Every handler
 * changes state only on CRD_SUCCEED, then passes the response to its callback.
 */
using System.Collections.Generic;
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
public class MagicRoomHelper : Singleton<MagicRoomHelper>
{

    /// <summary>
    /// The fields come in three groups, one per room, filled from the freemi/mi/mimax,
    /// freeme/me/memax and freeha/ha/hamax values of the init response.
    /// </summary>
    public int mMiRoomDailyFreeTimes = 0;
    public int mMiRollTime = 0;
    public int mMiMax = 0;

    public int mMengRoomDailyFreeTimes = 0;
    public int mMengRollTime = 0;
    public int mMengMax = 0;

    public int mHuanRoomDailyFreeTimes = 0;
    public int mHuanRollTime = 0;
    public int mHuanMax = 0;

    /// <summary>
    /// Resets the counters only; mCostInfo keeps its entries until the next successful init clears
    /// it.
    /// </summary>
    public void Clear()
    {
        mMiRoomDailyFreeTimes = 0;
        mMengRoomDailyFreeTimes = 0;
        mHuanRoomDailyFreeTimes = 0;
  
        mMiRollTime = 0;
        mMiMax = 0;
        mMengRollTime = 0;
        mMengMax = 0;
        mHuanRollTime = 0;
        mHuanMax = 0;
    }
    /// <summary>
    /// Keyed by the id inside each cost entry; init clears it before refilling, and a repeated id
    /// in one response makes Add throw.
    /// </summary>
    public Dictionary<int, MagicCostInfo> mCostInfo = new Dictionary< int, MagicCostInfo>();

    public void OnAskMagicRoomInitialize(System.Action<JObject> cb)
    {
        CSAskMagicRoomInitialize request = new CSAskMagicRoomInitialize();
        // Each request carries the player's uid from PlayerHelper.
        request.uid = PlayerHelper.InStance().mUID;

        UnityHttpHelper.InStance().Post(
          request,
          10000,
          new System.Action<JObject>((JObject resp) =>
          {
              int result = (int)resp["result"];

              if (result == (int)CommonResultDefine.CRD_SUCCEED)
              {

                 int freemi  =  int.Parse( resp["freemi"].ToString());
                  int mi  =   int.Parse(resp["mi"].ToString());
                  int mimax = int.Parse(resp["mimax"].ToString());

                  int freeme = int.Parse(resp["freeme"].ToString());
                  int me = int.Parse(resp["me"].ToString());
                  int memax = int.Parse(resp["memax"].ToString());

                  int freeha = int.Parse(resp["freeha"].ToString());
                  int ha = int.Parse(resp["ha"].ToString());
                  int hamax = int.Parse(resp["hamax"].ToString());

                  this.mMiRoomDailyFreeTimes = freemi;
                  this.mMiRollTime = mi;
                  this.mMiMax = mimax;

                  this.mMengRoomDailyFreeTimes = freeme;
                  this.mMengRollTime = me;
                  this.mMengMax = memax;

                  this.mHuanRoomDailyFreeTimes = freeha;
                  this.mHuanRollTime = ha;
                  this.mHuanMax = hamax;
                  this.mCostInfo.Clear();
                  MagicCostInfo info = null;
                   // The property names of "costinfo" are ignored; each value supplies its own id
                   // and the three costs.
                   JObject obj =  JObject.Parse(resp["costinfo"].ToString());
                    foreach (KeyValuePair<string, JToken> kv in obj)
                    {
                        info = new MagicCostInfo();
                        info.id = int.Parse(kv.Value["id"].ToString());
                        info.micost = int.Parse(kv.Value["micost"].ToString());
                        info.mengcost = int.Parse(kv.Value["mengcost"].ToString());
                        info.huancost = int.Parse(kv.Value["huancost"].ToString());
                        

                         mCostInfo.Add(info.id, info);
                    }
                    Debug.Log(string.Format("魔法屋基本数据：{0} {1} {2} {3}", this.mMiRollTime, this.mHuanRollTime, this.mMiRoomDailyFreeTimes, this.mHuanRoomDailyFreeTimes));

              }

              if (cb != null)
              {
                  cb(resp);
              }
          }
          )); 
    }

    /// <summary>
    /// The returned cost is a delta: money becomes the current value minus cost, so 500 with cost
    /// 20 leaves 480, and a cost of 0 is treated as a free use.
    /// </summary>
    public void OnAskMi(System.Action<JObject> cb)
    {
      CSAskMagicRoomExeMI request = new CSAskMagicRoomExeMI();
      request.uid = PlayerHelper.InStance().mUID;
      UnityHttpHelper.InStance().Post(
        request,
        10000,
        new System.Action<JObject>((JObject resp) =>
        {
            int result = (int)resp["result"];

            if (result == (int)CommonResultDefine.CRD_SUCCEED)
            {
                // The roll time is replaced with the server's value before the rewards are
                // applied.
                mMiRollTime = (int)resp["time"];

                /// 消耗
                int cost = (int)resp["cost"];

                /// 物品
                ItemDesc item = new ItemDesc();
                item.type = (int)resp["item"]["type"];
                item.param = (int)resp["item"]["param"];

                PlayerHelper.InStance().SetMoney(PlayerHelper.InStance().GetMoney() - cost);
                PlayerHelper.InStance().AddItem(item);
                if (cost > 0)/// 点击次数付费
                {
                    StatAgent.onEvent(((int)EStatisticsDefine.ESTA_MAGICROOM_PAYMI).ToString());
                }
                else
                {
                    StatAgent.onEvent(((int)EStatisticsDefine.ESTA_MAGICROOM_FREEMI).ToString());
                }

                // Raised after money and items change, so listeners see the updated player.
                GameEventDispatcher.InStance().OnActiveEvent(EGameActionDefine.EACTION_EVENT_MAGICROOM_MICOMPLETE, (int)0 , 0);
            }

            if (cb != null)
            {
                cb(resp);
            }
        }
        ));
    }
    /// <summary>
    /// hits is sent as given; the response may return several prizes, and each is added in turn.
    /// </summary>
    public void OnAskMeng(int hits, System.Action<JObject> cb)
    {
        CSAskMagicRoomExeMeng request = new CSAskMagicRoomExeMeng();
        request.uid = PlayerHelper.InStance().mUID;
        request.hits = hits;

        UnityHttpHelper.InStance().Post(
          request,
          10000,
          new System.Action<JObject>((JObject resp) =>
          {
              int result = (int)resp["result"];

              if (result == (int)CommonResultDefine.CRD_SUCCEED)
              {
                  mMengRollTime = (int)resp["time"];
                  /// 消耗
                  int cost = (int)resp["cost"];

                  // Money is charged once for the whole request, before any prize is added.
                  PlayerHelper.InStance().SetMoney(PlayerHelper.InStance().GetMoney() - cost);
                  /// 物品
                  ItemDesc item = new ItemDesc();

                  JArray prizes = JArray.Parse( resp["prizes"].ToString());
                  for (int i = 0; i < prizes.Count; i++)
                  {
                      item.type = (int)prizes[i]["type"];
                      item.param = (int)prizes[i]["param"];

                      PlayerHelper.InStance().AddItem(item);

                  }
 
                    // Paid or free is decided from the cost alone, not from
                    // mMengRoomDailyFreeTimes, which this handler leaves unchanged.
                    if (cost > 0)/// 点击次数付费
                    {
                        StatAgent.onEvent(((int)EStatisticsDefine.ESTA_MAGICROOM_PAYME).ToString());
                    }
                    else
                    {
                        StatAgent.onEvent(((int)EStatisticsDefine.ESTA_MAGICROOM_FREEME).ToString());
                    }

                    GameEventDispatcher.InStance().OnActiveEvent(EGameActionDefine.EACTION_EVENT_MAGICROOM_MECOMPLETE, (int)0, 0);
              }

              if (cb != null)
              {
                  cb(resp);
              }
          }
          )); 
 
    }
    /// <summary>
    /// Charges gems instead of money: the "gen" value is subtracted from the current gem count and
    /// also decides the paid or free stat event.
    /// </summary>
    public void OnAskHuan(System.Action<JObject> cb)
    {
        CSAskMagicRoomExeHuan request = new CSAskMagicRoomExeHuan();
        request.uid = PlayerHelper.InStance().mUID;
   
        UnityHttpHelper.InStance().Post(
          request,
          10000,
          new System.Action<JObject>((JObject resp) =>
          {
              int result = (int)resp["result"];

              if (result == (int)CommonResultDefine.CRD_SUCCEED)
              {
                  mHuanRollTime = (int)resp["time"];
                  /// 消耗
                  int gems = (int)resp["gen"];

                  /// 物品
                  ItemDesc item = new ItemDesc();
                  item.type = (int)resp["prize"]["type"];
                  item.param = (int)resp["prize"]["param"];

                  // Example: 100 gems and a charge of 30 leaves 70; a charge of 0 leaves the
                  // balance as it is and logs the free event.
                  PlayerHelper.InStance().SetGem(PlayerHelper.InStance().GetGem() - gems);
                  PlayerHelper.InStance().AddItem(item);

                  if (gems > 0)/// 点击次数付费
                  {
                      StatAgent.onEvent(((int)EStatisticsDefine.ESTA_MAGICROOM_PAYHA).ToString());
                  }
                  else
                  {
                      StatAgent.onEvent(((int)EStatisticsDefine.ESTA_MAGICROOM_FREEHA).ToString());
                  }
                     GameEventDispatcher.InStance().OnActiveEvent(EGameActionDefine.EACTION_EVENT_MAGICROOM_HACOMPLETE, (int)0, 0);
              }

              if (cb != null)
              {
                  cb(resp);
              }
          }
          )); 
    }
}
