/*
 * Holds the normal and senior order templates read from one server reply. init rebuilds both
 * dictionaries from the reply's "order" and "senior" arrays, keys each entry by its id, and fills
 * each prize list through ParsePrize. The two getters return null for an id that was not in the
 * last reply.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

// 店铺订单模板: 普通订单与高级订单 (登录时由服务器下发)
public class ShopOrderHelper : Singleton<ShopOrderHelper>
{
    public Dictionary<int, ShopOrderInfo> mOrderInfo = new Dictionary<int, ShopOrderInfo>();
    public Dictionary<int, ShopSeniorOrderInfo> mSeniorOrderInfo = new Dictionary<int, ShopSeniorOrderInfo>();

    public void init(JToken resp)
    {
        // Clearing first means a second init replaces the old templates instead of merging with
        // them.
        mOrderInfo.Clear();
        // The token is turned into JSON text and parsed again, so anything that is not a JSON
        // array throws; a missing "order" key throws on ToString.
        JArray orders = JArray.Parse(resp["order"].ToString());
        for (int i = 0; i < orders.Count; i++)
        {
            ShopOrderInfo info = new ShopOrderInfo();
            info.id = (int)orders[i]["id"];
            info.lv = (int)orders[i]["lv"];
            info.num = (int)orders[i]["num"];
            info.prize = ParsePrize(orders[i]["prize"]);
            // Dictionary.Add throws on a repeated id, and the entries added before it stay in the
            // dictionary.
            mOrderInfo.Add(info.id, info);
        }

        mSeniorOrderInfo.Clear();
        JArray seniors = JArray.Parse(resp["senior"].ToString());
        for (int i = 0; i < seniors.Count; i++)
        {
            ShopSeniorOrderInfo info = new ShopSeniorOrderInfo();
            info.id = (int)seniors[i]["id"];
            info.cloth = (int)seniors[i]["cloth"];
            // normal, fail and ok are stored as the token's text form, not converted to another
            // type.
            info.normal = seniors[i]["normal"].ToString();
            info.fail = seniors[i]["fail"].ToString();
            info.ok = seniors[i]["ok"].ToString();
            info.prize = ParsePrize(seniors[i]["prize"]);
            mSeniorOrderInfo.Add(info.id, info);
        }
    }

    /// <summary>
    /// Reads each element's type and param into an ItemDesc and keeps the reply's order; an empty
    /// array gives an empty list, not null.
    /// </summary>
    private List<ItemDesc> ParsePrize(JToken token)
    {
        List<ItemDesc> prize = new List<ItemDesc>();
        JArray arr = JArray.Parse(token.ToString());
        for (int i = 0; i < arr.Count; i++)
        {
            ItemDesc item = new ItemDesc();
            item.type = (int)arr[i]["type"];
            item.param = (int)arr[i]["param"];
            prize.Add(item);
        }
        return prize;
    }

    public ShopOrderInfo getOrderInfoById(int id)
    {
        if (mOrderInfo.ContainsKey(id))
        {
            return mOrderInfo[id];
        }
        return null;
    }

    public ShopSeniorOrderInfo getSeniorOrderInfoByID(int id)
    {
        if (mSeniorOrderInfo.ContainsKey(id))
        {
            return mSeniorOrderInfo[id];
        }
        return null;
    }
}
