/*
 * Holds the lucky roulette state and wraps its server calls. The init call fills the free draw
 * count, greeting text, list and discounted prices, discount end times and two display lists. The
 * single draw, ten draw, chip exchange and chip cloth requests update player items, gems, chips
 * and wardrobe. Each request posts through UnityHttpHelper, changes local state only when result
 * equals CRD_SUCCEED, and then passes the raw response to the caller's callback. mFreeTime is set
 * by init and lowered by single draws, so init is expected before draws rely on it.
 */
using System.Collections.Generic;
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
public class LuckyRoulHelper : Singleton<LuckyRoulHelper>
{
    /// <summary>
    /// Free draws left; only the init response sets it and only single draws marked with flag 1
    /// lower it; the ten draw never touches it.
    /// </summary>
    public int mFreeTime = 0;
    /// <summary>
    /// One inner list of cloth ids per entry of the response "nomi" array, matched by position;
    /// inner lists are reused and cleared on each init rather than reallocated.
    /// </summary>
    public List<List<int>> mNomiCloth = new List<List<int>>();
    public List<int> mClothPrizeDetailShow = new List<int>();
    public string mWelcomeWorld = string.Empty;

    /// <summary>
    /// Defaults used until a successful init overwrites them with "priceone" and "priceten".
    /// </summary>
    public int mPriceOrigin_1 = 80;
    public int mPriceOrigin_10 = 800;

    /// <summary>
    /// Derived prices: origin times the percentage in the matching mAgio field, divided by 100 with
    /// integer truncation.
    /// </summary>
    public int mPriceNow_1 = 80;
    public int mPriceNow_10 = 800;

    public int mAgio_1 = 100;//百分比
    public int mAgio_10 = 100; //百分比

    /// <summary>
    /// MinValue until init sets them to the local clock plus the seconds the server reports.
    /// </summary>
    public DateTime mAgioEnd_1 = DateTime.MinValue;
    public DateTime mAgioEnd_10 = DateTime.MinValue;


 
 


    public void OnAskLuckyRoulInit(System.Action<JObject> cb)
    {
        CSAskLuckyRoulInit request = new CSAskLuckyRoulInit();
      
 

        UnityHttpHelper.InStance().PostLit(
           request,
           10000,
           new System.Action<JObject>((JObject resp) =>
           {
               int result = (int)resp["result"];

               if (result == (int)CommonResultDefine.CRD_SUCCEED)
               {

                   mFreeTime = int.Parse(resp["free"].ToString());

                   mWelcomeWorld = resp["desc"].ToString();

                   mPriceOrigin_1 = int.Parse(resp["priceone"].ToString());
                   mPriceOrigin_10 = int.Parse(resp["priceten"].ToString());

                   mAgio_1 = int.Parse(resp["onesale"].ToString());
                   mAgio_10 = int.Parse(resp["tensale"].ToString());

                   // Example: origin 85 with onesale 90 gives 85 * 90 / 100 = 7650 / 100 = 76,
                   // with the fraction dropped; a sale value of 100 leaves the price unchanged.
                   mPriceNow_1 = mPriceOrigin_1 * mAgio_1 / 100;
                   mPriceNow_10 = mPriceOrigin_10 * mAgio_10 / 100;

                   int sec1 = int.Parse(resp["onesaletime"].ToString());
                   int sec2 = int.Parse(resp["tensaletime"].ToString());

                   // The remaining seconds are counted from the moment this handler runs, using
                   // local time.
                   mAgioEnd_1 = DateTime.Now.AddSeconds(sec1);
                   mAgioEnd_10 = DateTime.Now.AddSeconds(sec2);
                    JArray nomiclothObj = JArray.Parse(resp["nomi"].ToString());
                    for (int i = 0; i < nomiclothObj.Count ; i++)
                    {
                         // Grows the outer list to match the response. Starting empty with three
                         // entries, iterations 0, 1 and 2 each add a list; after that the count
                         // matches and later inits only clear.
                         if (this.mNomiCloth.Count != nomiclothObj.Count)
                        {
                            List<int> cloths = new List<int>();
                            mNomiCloth.Add(cloths);
                        }

                         mNomiCloth[i].Clear();
                    }

                    // The second pass fills the lists prepared above, parsing each inner element
                    // from its string form to an int cloth id.
                    for (int i = 0; i < nomiclothObj.Count ; i++)
                    {
                        JArray arr = JArray.Parse(nomiclothObj[i].ToString());

                         for (int j = 0; j < arr.Count ; j++)
                         {
                             int cloth = int.Parse(arr[j].ToString());
                             mNomiCloth[i].Add(cloth);
                         }
 
                    }

                    // Cleared before refilling, so the list mirrors only the latest "detail"
                    // array.
                    this.mClothPrizeDetailShow.Clear();
                    JArray detailObj = JArray.Parse(resp["detail"].ToString());
                    for (int i = 0; i < detailObj.Count ; i++)
                    {
                       int detail = 0;
                       detail = int.Parse( detailObj[i].ToString());

                       this.mClothPrizeDetailShow.Add(detail);
                        
                    }




               }

               if (cb != null)
               {
                   cb(resp);
               }
           }),
           false
           );


    }
    /// <summary>
    /// Single draw: on success the returned item is added and the gem balance is replaced with the
    /// server's total; flag 1 marks a free draw that lowers mFreeTime.
    /// </summary>
    public void OnAskLuckyRoulDraw(System.Action<JObject> cb)
    {
        CSAskLuckyDraw request = new CSAskLuckyDraw();

        UnityHttpHelper.InStance().Post(
           request,
           10000,
           new System.Action<JObject>((JObject resp) =>
                 {
                     int result = (int)resp["result"];
                
                     if (result == (int)CommonResultDefine.CRD_SUCCEED)
                     {
                         // An absolute total, not a delta, so SetGem overwrites the local balance.
                         int gems = (int)resp["gems"];

                         ItemDesc item = new ItemDesc();
                         item.type = (int)resp["item"]["type"];
                         item.param = (int)resp["item"]["param"];

                         int flag = int.Parse(resp["flag"].ToString());
                         // Flag 1 takes the free draw path and its stat event; any other value
                         // records the limited draw event and leaves mFreeTime alone.
                         if (flag == 1)
                         {
                             this.mFreeTime--;

                             StatAgent.onEvent(((int)EStatisticsDefine.ESTA_LUCKYROUL_DRAW).ToString());
                         }
                         else
                         {
                             StatAgent.onEvent(((int)EStatisticsDefine.ESTA_LUCKYROUL_LIMITDRAW).ToString());


                         }
                        PlayerHelper.InStance().AddItem(item);
                        PlayerHelper.InStance().SetGem(gems);

                     }

                     if (cb != null)
                     {
                         cb(resp);
                     }
                 }    )); 

    }
    /// <summary>
    /// Ten draw: each entry in "items" is added in order, then the gem total is set once and a
    /// single stat event is sent for the batch.
    /// </summary>
    public void OnAskLuckyRoulDrawTen(System.Action<JObject> cb)
    {
        CSAskLuckyDrawTen request = new CSAskLuckyDrawTen();

        UnityHttpHelper.InStance().Post(
           request,
           10000,
           new System.Action<JObject>((JObject resp) =>
           {
               int result = (int)resp["result"];

               if (result == (int)CommonResultDefine.CRD_SUCCEED)
               {

                   int gems = (int)resp["gems"];

                   ItemDesc item = new ItemDesc();

                   JArray items = JArray.Parse(resp["items"].ToString());
                   for (int i = 0; i < items.Count ; i++)
                   {
                        item.type = (int)items[i]["type"];
                        item.param = (int)items[i]["param"];

                        PlayerHelper.InStance().AddItem(item);
 
                   }
                   
                     PlayerHelper.InStance().SetGem(gems);

                    StatAgent.onEvent(((int)EStatisticsDefine.ESTA_LUCKYROUL_TENDRAW).ToString());
               }

               if (cb != null)
               {
                   cb(resp);
               }
           }));


    }
    /// <summary>
    /// Exchanges chips for one cloth. On success the cloth id from the response, not the requested
    /// one, is added with count 1, and the chip total is replaced.
    /// </summary>
    public void OnAskExchangeChipCloth(int cloth ,System.Action<JObject> cb)
    {
        CSAskExchangeChipCloth request = new CSAskExchangeChipCloth();
        request.cloth = cloth;
        UnityHttpHelper.InStance().Post(
            request,
            10000,
            new System.Action<JObject>((JObject resp) =>
                   {
                       int result = (int)resp["result"];

                       if (result == (int)CommonResultDefine.CRD_SUCCEED)
                       {

                           int clothid = int.Parse(resp["cloth"].ToString());
                           int chips = int.Parse( resp["chips"].ToString());

                           AttrireDepotHelper.InStance().AddCloth(clothid, 1);

                           PlayerHelper.InStance().mChips = chips;
  

                       }

                       if (cb != null)
                       {
                           cb(resp);
                       }
                   })); 
    }
    /// <summary>
    /// Sends the given ids and flag; locally, the response's own flag and ids decide what changes.
    /// </summary>
    public void OnAskChipCloth(List<int> ids, int flag, System.Action<JObject> cb)
    {

        CSAskChipCloth request = new CSAskChipCloth();

        for (int i = 0; i < ids.Count ; i++)
        {
            request.ids.Add(ids[i]);

        }
 

        request.flag = flag;

        UnityHttpHelper.InStance().Post(
            request,
            10000,
            new System.Action<JObject>((JObject resp) =>
            {
                int result = (int)resp["result"];

                if (result == (int)CommonResultDefine.CRD_SUCCEED)
                {

                    int chips  = int.Parse(resp["chips"].ToString());
                    int iflag = int.Parse(resp["flag"].ToString());

                    JArray iids = JArray.Parse(resp["ids"].ToString());
                    for (int i = 0; i < iids.Count ; i++)
                    {
                        int id = int.Parse(iids[i].ToString());
                        // With flag 1 each existing attire entry has its count set to 1 and a
                        // missing entry is skipped; any other flag removes one of each listed
                        // cloth through AddCloth with -1.
                        if (iflag == 1)//返还
                        {
                            AttireInst ent = AttrireDepotHelper.InStance().FindAttireInstByID(id);
                            if (ent != null)
                            {
                                ent.nNum = 1;
 
                            }
 
                        }
                        else//抹除
                        {
                            AttrireDepotHelper.InStance().AddCloth(id, -1);
                        }
                            
                    }
                     
                    // Chips are replaced with the server total after the per-id changes.
                    PlayerHelper.InStance().mChips = chips;

                }

                if (cb != null)
                {
                    cb(resp);
                }
            })); 
        
    }
}
