/*
 * Caches the store's goods and its money-priced goods. OnAskStoreContent refills both lists from
 * the reply. OnAskBuyStoreGoods charges the player in gold or gems by the amounts the reply gives,
 * then adds the bought items. Both methods call cb with the raw reply whatever its result, so
 * callers must check result themselves. Clear empties both lists.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

// 商城管理
public class StoreHelper : Singleton<StoreHelper>
{
    public List<LadiesStoreGoods> mStoreItems = new List<LadiesStoreGoods>();
    public List<RMBGoodsCtx> mStorePay = new List<RMBGoodsCtx>();

    public void Clear()
    {
        mStoreItems.Clear();
        mStorePay.Clear();
    }

    // 请求商城内容
    public void OnAskStoreContent(Action<JObject> cb)
    {
        CSAskStoreContent req = new CSAskStoreContent();
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            int result = (int)resp["result"];
            // Only result 2 changes the lists; any other result leaves the earlier contents as
            // they were.
            if (result == 2)
            {
                // Each list is cleared only after a reply with result 2, right before it is
                // refilled.
                mStoreItems.Clear();
                JArray goods = JArray.Parse(resp["ltGoods"].ToString());
                for (int i = 0; i < goods.Count; i++)
                {
                    LadiesStoreGoods ctx = new LadiesStoreGoods();
                    ctx.id = (int)goods[i]["id"];
                    ctx.title = goods[i]["title"].ToString();
                    ctx.subtitle = goods[i]["subtitle"].ToString();
                    ctx.desc = goods[i]["desc"].ToString();
                    ctx.label = (int)goods[i]["label"];
                    ctx.currency = (int)goods[i]["currency"];
                    ctx.price = (int)goods[i]["price"];
                    ctx.agio = (int)goods[i]["agio"];
                    ctx.vip = (int)goods[i]["vip"];
                    ctx.nomi = (int)goods[i]["nomi"];
                    // Each goods entry carries its own items array, which is appended to ctx.items
                    // in the reply's order.
                    JArray items = JArray.Parse(goods[i]["items"].ToString());
                    for (int j = 0; j < items.Count; j++)
                    {
                        ItemDesc item = new ItemDesc();
                        item.type = (int)items[j]["type"];
                        item.param = (int)items[j]["param"];
                        ctx.items.Add(item);
                    }
                    mStoreItems.Add(ctx);
                }

                // The money-priced goods come from "ltPay" in the same reply, so both lists always
                // change together.
                mStorePay.Clear();
                JArray pays = JArray.Parse(resp["ltPay"].ToString());
                for (int i = 0; i < pays.Count; i++)
                {
                    RMBGoodsCtx pay = new RMBGoodsCtx();
                    pay.id = (int)pays[i]["id"];
                    pay.label = (int)pays[i]["label"];
                    pay.price = (int)pays[i]["price"];
                    pay.gem = (int)pays[i]["gem"];
                    pay.dona = (int)pays[i]["dona"];
                    pay.spring = (int)pays[i]["spring"];
                    mStorePay.Add(pay);
                }
            }
            // cb runs after the lists are updated and for every reply, including one with a result
            // other than 2.
            if (cb != null)
            {
                cb(resp);
            }
        });
    }

    // 购买商城物品(VIP礼包等), 扣除金币或宝石, 获得物品
    public void OnAskBuyStoreGoods(int iid, Action<JObject> cb)
    {
        CSAskStoreBuy req = new CSAskStoreBuy();
        req.iid = iid;
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            int result = (int)resp["result"];
            if (result == 2)
            {
                // The charge comes from the reply, not from mStoreItems; for example, 1000 gold
                // and a price of 300 in gold leaves 700.
                int currency = (int)resp["currency"];
                int price = (int)resp["price"];
                // A currency value that matches neither gold nor gem charges nothing, but the
                // items are still added.
                if (currency == (int)ELadiesStoreCostCurrency.ESTORECOST_GOLD)
                {
                    Singleton<PlayerHelper>.InStance().SetMoney(Singleton<PlayerHelper>.InStance().GetMoney() - price);
                }
                else if (currency == (int)ELadiesStoreCostCurrency.ESTORECOST_GEM)
                {
                    Singleton<PlayerHelper>.InStance().SetGem(Singleton<PlayerHelper>.InStance().GetGem() - price);
                }
                // Each returned item goes to PlayerHelper.AddItem one at a time, in the reply's
                // order.
                JArray items = JArray.Parse(resp["item"].ToString());
                for (int i = 0; i < items.Count; i++)
                {
                    ItemDesc item = new ItemDesc();
                    item.type = (int)items[i]["type"];
                    item.param = (int)items[i]["param"];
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
