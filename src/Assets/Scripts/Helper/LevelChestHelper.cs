/*
 * Keeps the level chest table keyed by chest id and tracks which chests are claimed. Initialize
 * rebuilds the table from a server token. It first fills each chest's id, start, end, value and
 * prize list from "chestinfo", then sets flag to 1 for each id listed in "chest".
 * OnAskGetLevelChest posts a claim request; on a success result it sets the same flag and hands
 * each returned prize to PlayerHelper. FindChestStatus is the lookup both paths share.
 */
using System.Collections.Generic;
using System;

using UnityEngine;
using Newtonsoft.Json.Linq;
public class LevelChestHelper : Singleton<LevelChestHelper>
{
    /// <summary>
    /// Keyed by the id read from each entry's value, not by the JSON property name; a repeated id
    /// makes Dictionary.Add throw and stops Initialize part way.
    /// </summary>
    public Dictionary<int, ChestCtx> mChests = new Dictionary<int, ChestCtx>();

    public void Initialize(JToken tk)
    {
                // Clearing first makes a second Initialize replace the table rather than merge
                // into it, and every flag starts from its default until the "chest" array sets it.
                mChests.Clear();

        JObject chestinfo_obj = JObject.Parse(tk["chestinfo"].ToString());
        ChestCtx currChest = null;
        foreach (KeyValuePair<string, JToken> kv in chestinfo_obj)
        {
            currChest = new ChestCtx();
            currChest.id = int.Parse(kv.Value["id"].ToString());
            currChest.start = int.Parse(kv.Value["start"].ToString());
            currChest.end = int.Parse(kv.Value["end"].ToString());
            currChest.val = int.Parse(kv.Value["val"].ToString());

            JArray prizes = JArray.Parse(kv.Value["prize"].ToString());
            ItemDesc prize = null;
            for (int i = 0; i < prizes.Count; i++)
            {
                prize = new ItemDesc();
                prize.type =  int.Parse(prizes[i]["type"].ToString());
                prize.param = int.Parse(prizes[i]["param"].ToString());
                currChest.prize.Add(prize);
            }

            mChests.Add(currChest.id , currChest);
        }

        //领取状态集合对应的关卡宝箱状态；
        JArray flags = JArray.Parse(tk["chest"].ToString());
        // This pass must run after the table is built, since each listed id is looked up in it; an
        // id with no entry is only logged and skipped.
        for (int i = 0; i < flags.Count ; i++ )
        {
            int chestid = int.Parse(flags[i].ToString());
            ChestCtx chctx =  this.FindChestStatus(chestid);
            if (chctx != null)
            {
                chctx.flag = 1;
            }
            else
            {
               DebugLogManager.Log("无法查找到S宝箱模板数据, id:" + chestid);
            }
        }
 
    }

    public ChestCtx FindChestStatus(int id)
    {
        if (mChests.ContainsKey(id))
        {
            return mChests[id];
        }
        return null;   
    }
    /// <summary>
    /// The callback is called whatever the result, and only after the local flag and item updates,
    /// so a caller reading state in cb already sees the claimed chest.
    /// </summary>
    public void OnAskGetLevelChest(int id, System.Action<JObject> cb)
    {
        CSAskChestPrize request = new CSAskChestPrize();
        request.id = id;
        UnityHttpHelper.InStance().Post(
          request,
          10000,
          new System.Action<JObject>((JObject resp) =>
          {

              int result = (int)resp["result"];

              if (result == (int)CommonResultDefine.CRD_SUCCEED)
              {
                  
                  // If the server reports success for an id missing from the table, no flag is set
                  // and no prizes are added; the response still reaches cb.
                  ChestCtx chctx = this.FindChestStatus(id);

                  if (chctx != null)
                  {
                      chctx.flag = 1;

                      ItemDesc prize = new ItemDesc();

                      JArray prizes = JArray.Parse(resp["prizes"].ToString());
                      for (int i = 0; i < prizes.Count; i++)
                      {
                          prize.type = int.Parse(prizes[i]["type"].ToString());
                          prize.param = int.Parse(prizes[i]["param"].ToString());
                          PlayerHelper.InStance().AddItem(prize );
     
                      }
                  }
                  else
                  {
                      DebugLogManager.Log("请求领取指定S宝箱奖励,无法查找到模板数据, id:" + id);
                  }

              }
            

              if (cb != null)
              {
                  cb(resp);
              }
          }
          )) ;
    }

}
