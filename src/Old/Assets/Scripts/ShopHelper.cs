/*
 * Holds shop floor and carpet templates plus the player's offline and online sale slots. Start
 * loads the templates with localized names, and InitializeOfflineShop fills the current floor,
 * carpet, offline slots and timer from a server response. The offline flow runs in two steps. The
 * sale request removes the listed clothes from the depot and sets the timer; the prize request
 * then pays gold, raises a sold event for each slot and clears the slots. The online methods keep
 * six slot arrays in line with server replies.
 */
using System;
using System.Collections.Generic;

using Mono.Data.Sqlite;

using Newtonsoft.Json.Linq;

public class ShopOrderInfo
{
  public int id;
  public int lv;
  public int num;

  public List<ItemDesc> prize = new List<ItemDesc>();
}

public class ShopSeniorOrderInfo
{
  public int id;
  public int cloth;

  public string normal = string.Empty;
  public string fail = string.Empty;
  public string ok = string.Empty;

  public List<ItemDesc> prize = new List<ItemDesc>();
}

public class ShopHelper : Singleton<ShopHelper>
{
  /// <summary>
  /// Floor or carpet template: ID, money from column 2, and a name looked up from the string ID in
  /// column 1.
  /// </summary>
  public class ShopBeautyElementTle
  {
    public int id;
    public int money;

    public string name = string.Empty;
  };

  public int mCarpetID;
  public int mFloorID;

  public Dictionary<int, ShopBeautyElementTle> mShopBeautyFloorTles = new Dictionary<int, ShopBeautyElementTle>();
  public Dictionary<int, ShopBeautyElementTle> mShopBeautyCarpetTles = new Dictionary<int, ShopBeautyElementTle>();


  /// <summary>
  /// Local end time of the offline sale timer, computed as now plus the server's seconds;
  /// ClearOfflineSale and Clear reset it to MinValue.
  /// </summary>
  public DateTime mTimes = DateTime.MinValue;
  /// <summary>
  /// Six offline slots as parallel arrays of item ID and count; an item ID of 0 is skipped when
  /// selling and when claiming the prize.
  /// </summary>
  public int[] mOffLineSaleItemID = new int[6];
  public int[] mOffLineSaleItemNum = new int[6];

  /// <summary>
  /// Six online slots holding the item ID and its price at the same index.
  /// </summary>
  public int[] mOnlineSaleItemID = new int[6];
  public int[] mOnlineSalePrize = new int[6];


  /// <summary>
  /// Resets only the timer and the offline slots; floor, carpet and online slots are left as they
  /// are.
  /// </summary>
  public void ClearOfflineSale()
  {
    mTimes = DateTime.MinValue;

    for (int i = 0; i < 6; i++)
    {
      mOffLineSaleItemID[i] = 0;
      mOffLineSaleItemNum[i] = 0;
    }
  }

  public void Start()
  {
    SqliteHelper db = Singleton<DBHelper>.InStance().GetTleDBHelper();

    // Both template tables share a layout: column 0 is the ID, 1 the string ID and 2 the money. A
    // repeated ID makes Add throw.
    SqliteDataReader reader = db.ReadTable("floor");
    ShopBeautyElementTle fl = null;
    int nStrID = 0;

    while (reader.Read())
    {
      fl = new ShopBeautyElementTle();
      fl.id = reader.GetInt32(0);
      nStrID = reader.GetInt32(1);
      fl.name = Singleton<LanguageHelper>.InStance().FindLanguage(nStrID);
      fl.money = reader.GetInt32(2);

      mShopBeautyFloorTles.Add(fl.id, fl);
    }
    reader.Dispose();

    reader = db.ReadTable("carpet");
    while (reader.Read())
    {
      fl = new ShopBeautyElementTle();
      fl.id = reader.GetInt32(0);
      nStrID = reader.GetInt32(1);
      fl.name = Singleton<LanguageHelper>.InStance().FindLanguage(nStrID);
      fl.money = reader.GetInt32(2);

      mShopBeautyCarpetTles.Add(fl.id, fl);
    }
    reader.Dispose();
  }

  public void Clear()
  {
    mShopBeautyFloorTles.Clear();
    mShopBeautyCarpetTles.Clear();

    mCarpetID = 0;
    mFloorID = 0;

    mTimes = DateTime.MinValue;
    for (int i = 0; i < 6; i++)
    {
      mOffLineSaleItemID[i] = 0;
      mOffLineSaleItemNum[i] = 0;

      mOnlineSaleItemID[i] = 0;
      mOnlineSalePrize[i] = 0;
    }
  }

  public void InitializeOfflineShop(JToken resp)
  {
    this.mFloorID = (int)resp["floor"];
    this.mCarpetID = (int)resp["carpet"];

    // "time" is in seconds, so 90 sets the timer to now plus 90 seconds; exactly six entries are
    // read from "slots" and "num".
    int tm = (int)resp["time"];
    mTimes = DateTime.Now.AddSeconds(tm);

    for (int i = 0; i < 6; i++)
    {
      this.mOffLineSaleItemID[i] = (int)resp["slots"][i];
      this.mOffLineSaleItemNum[i] = (int)resp["num"][i];
    }
  }

  public void OnAskOfflineSaleItem(Action<JObject> cb)
  {
    CSAskOfflineShopSale cs = new CSAskOfflineShopSale();

    cs.uid = Singleton<PlayerHelper>.InStance().mUID;

    // All slots, empty ones included, are copied, so the request arrays must hold at least six
    // entries.
    for (int i = 0; i < this.mOffLineSaleItemID.Length; i ++)
    {
      cs.ids[i] = this.mOffLineSaleItemID[i];
      cs.num[i] = this.mOffLineSaleItemNum[i];
    }

    UnityHttpHelper.InStance().Post(cs, 10000, delegate(JObject resp){
      
      int rs = (int)resp["result"];
      if (rs == (int)ECSResultState.ECS_RESULT_OK)
      {
        int tm = (int)resp["time"];
        mTimes = DateTime.Now.AddSeconds(tm);

        // Each non-empty slot leaves the depot by adding its negated count, so 3 of item 12
        // becomes AddCloth(12, -3).
        for (int i = 0; i < mOffLineSaleItemID.Length; i ++)
        {
          if (mOffLineSaleItemID[i] == 0) continue;

          Singleton<AttrireDepotHelper>.InStance().AddCloth(this.mOffLineSaleItemID[i], -mOffLineSaleItemNum[i]);
        }
      }

      if (cb != null)
      {
        cb(resp);
      }
    });
  }

  public void OnAskOfflinePrize(Action<JObject> cb)
  {
    CSAskOfflineShopPrize cs = new CSAskOfflineShopPrize();
    
    cs.uid = Singleton<PlayerHelper>.InStance().mUID;

    UnityHttpHelper.InStance().Post(cs, 10000, delegate(JObject resp){

      int rs = (int)resp["result"];
      // param is read before the result check. On OK it is gold added to the current amount; on
      // the PRIZING_LASTTIME result it is taken as seconds and restarts the timer.
      int param = (int)resp["param"];

      if (rs == (int)ECSResultState.ECS_RESULT_OK)
      {
        Singleton<PlayerHelper>.InStance().mGold.SetValue(Singleton<PlayerHelper>.InStance().mGold.GetValue() + param);

        for (int i = 0; i < mOffLineSaleItemID.Length; i ++)
        {
          if (mOffLineSaleItemID[i] == 0) continue;

          // Each sold slot raises the NPC sale event with item ID and count, which the daily sale
          // mission listener counts; the slots are cleared only after these events have read them.
          Singleton<GameEventDispatcher>.InStance()
            .OnActiveEvent(EGameActionDefine.EACTION_EVENT_NPCSHOP_ITEMSALED, mOffLineSaleItemID[i], mOffLineSaleItemNum[i]);
        }

        Singleton<GameEventDispatcher>.InStance()
          .OnActiveEvent(EGameActionDefine.EACTION_EVENT_NPCSHOP_SALEDMONEY, param, 0);

        ClearOfflineSale();
      }
      else if (rs == ((int)ECSResultState.ECS_RESULT_COMM_PRIZING_LASTTIME))
      {
        mTimes = DateTime.Now.AddSeconds(param);
      }

      if (cb != null)
      {
        cb(resp);
      }
    });
  }

  public void OnAskOnlineShopContent(Action<JObject> cb)
  {
    CSAskOnlineWhoisInfo cs = new CSAskOnlineWhoisInfo();

    cs.uid = Singleton<PlayerHelper>.InStance().mUID;

    UnityHttpHelper.InStance().Post(cs, 10000, delegate(JObject resp){

      int rs = (int)resp["result"];
      if (rs == ((int)ECSResultState.ECS_RESULT_OK))
      {
        // Replaces all six online slots from "slots" and "price" on an OK reply.
        for (int i = 0; i < 6; i ++)
        {
          mOnlineSaleItemID[i] = (int)resp["slots"][i];
          mOnlineSalePrize[i] = (int)resp["price"][i];
        }

      }

      if (cb != null)
      {
        cb(resp);
      }
    });
  }

  public void OnAskOnlineAddItem(int indx, int iid, int price, Action<JObject> cb)
  {
    CSAskAddOnlineSale cs = new CSAskAddOnlineSale();

    cs.uid = Singleton<PlayerHelper>.InStance().mUID;

    cs.indx = indx;
    cs.iid = iid;
    cs.price = price;

    UnityHttpHelper.InStance().Post(cs, 10000, delegate(JObject resp)
    {

      int rs = (int)resp["result"];
      if (rs == ((int)ECSResultState.ECS_RESULT_OK))
      {
        int rindx = (int)resp["indx"];
        int riid = (int)resp["iid"];
        int rprice = (int)resp["price"];
        int roiid = (int)resp["oiid"];

        // The slot at the returned index is overwritten. A non-zero iid takes one cloth out of the
        // depot, and a non-zero oiid puts one cloth of that ID back.
        mOnlineSaleItemID[rindx] = riid;
        mOnlineSalePrize[rindx] = rprice;

        if (riid != 0)
        {
          Singleton<PlayerHelper>.InStance().AddClothToDepot(riid, -1);
        }

        if (roiid != 0)
        {
          Singleton<PlayerHelper>.InStance().AddClothToDepot(roiid, 1);
        }

      }

      if (cb != null)
      {
        cb(resp);
      }
    });
  }

  public void OnAskOnlineRemoveItem(int indx, Action<JObject> cb)
  {
    CSAskOffOnlineSale cs = new CSAskOffOnlineSale();

    cs.uid = Singleton<PlayerHelper>.InStance().mUID;

    cs.indx = indx;

    UnityHttpHelper.InStance().Post(cs, 10000, delegate(JObject resp)
    {

      int rs = (int)resp["result"];
      // indx and iid are read before the result check, so every reply is expected to carry them.
      int rindx = (int)resp["indx"];
      int riid = (int)resp["iid"];

      if (rs == ((int)ECSResultState.ECS_RESULT_OK))
      {
        mOnlineSaleItemID[rindx] = 0;
        mOnlineSalePrize[rindx] = 0;

        Singleton<PlayerHelper>.InStance().AddClothToDepot(riid, 1);
      }

      if (cb != null)
      {
        cb(resp);
      }
    });
  }

  public void OnAskOnlineBuyItem(string uid, int indx, int iid, int price, Action<JObject> cb)
  {
    CSAskBuyOnlineGoods cs = new CSAskBuyOnlineGoods();

    cs.askeruid = Singleton<PlayerHelper>.InStance().mUID;
    cs.owneruid = uid;

    cs.indx = indx;
    cs.iid = iid;
    cs.price = price;

    UnityHttpHelper.InStance().Post(cs, 10000, delegate(JObject resp)
    {
      int rs = (int)resp["result"];

      if (rs == ((int)ECSResultState.ECS_RESULT_OK))
      {
        int riid = (int)resp["iid"];
        int rprice = (int)resp["price"];

        // The bought cloth goes into the player's own depot, and the returned price is subtracted
        // from the local gem value.
        Singleton<PlayerHelper>.InStance().AddClothToDepot(riid, 1);
        Singleton<PlayerHelper>.InStance().mGem.SetValue(Singleton<PlayerHelper>.InStance().mGem.GetValue() - rprice);
      }

      if (cb != null)
      {
        cb(resp);
      }
    });
  }

}
