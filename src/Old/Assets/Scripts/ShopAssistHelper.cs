/*
 * Sends shop floor and carpet change requests. On an OK reply it stores the ID returned by the
 * server in ShopHelper and replaces the player's money with the server total. The reply is then
 * passed to the callback if one was given, whatever the result.
 */
using UnityEngine;
using System;

using Newtonsoft.Json.Linq;

public class ShopAssistHelper : Singleton<ShopAssistHelper>
{
  public void OnAskChangeFloor(int floor, Action<JObject> cb)
  {
    CSModifyShopFloor cs = new CSModifyShopFloor();

    cs.uid = Singleton<PlayerHelper>.InStance().mUID;
    cs.floor = floor;

    UnityHttpHelper.InStance().Post(cs, 10000, delegate(JObject resp){
      int rs = (int)resp["result"];
      if (rs == (int)ECSResultState.ECS_RESULT_OK)
      {
        // The stored floor is the one from the reply, not necessarily the requested one.
        int floor_ = (int)resp["floor"];
        int gold_ = (int)resp["money"];

        Singleton<ShopHelper>.InStance().mFloorID = floor_;

        Singleton<PlayerHelper>.InStance().SetMoney(gold_);
      }

      if (cb != null)
      {
        cb(resp);
      }
    });
  }

  public void OnAskChangeCarpet(int carpet, Action<JObject> cb)
  {
    CSModifyShopCarpet cs = new CSModifyShopCarpet();

    cs.uid = Singleton<PlayerHelper>.InStance().mUID;
    cs.carpet = carpet;

    UnityHttpHelper.InStance().Post(cs, 10000, delegate(JObject resp){
      int rs = (int)resp["result"];
      if (rs == (int)ECSResultState.ECS_RESULT_OK)
      {
        // The stored carpet is the one from the reply, and the money value is the new total rather
        // than a cost.
        Singleton<ShopHelper>.InStance().mCarpetID = (int)resp["carpet"];

        int gold = (int)resp["money"];
        Singleton<PlayerHelper>.InStance().SetMoney(gold);
      }

      if(cb != null)
      {
        cb(resp);
      }
    });
  }
  
}
