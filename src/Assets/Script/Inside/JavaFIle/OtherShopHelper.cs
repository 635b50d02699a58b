/*
 * Sends shop-info requests, either for a random shop or for the user id given, and passes the raw
 * response to the callback without keeping any state.
 */
using System;
using Newtonsoft.Json.Linq;

class OtherShopHelper : Singleton<OtherShopHelper>
{
    public void OnAskRandomOtherShop(Action<JObject> cb)
    {
        CSAskRandomLadyShopInfo req = new CSAskRandomLadyShopInfo();

        // The random request carries the local player's uid.
        req.uid = Singleton<PlayerHelper>.InStance().mUID;

        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
            {
                if (cb != null)
                {
                    cb(resp);
                }
            });
    }

    public void OnAskOtherLadiesShopInfo(string uid, Action<JObject> cb)
    {
        CSAskOtherLadyShopInfo req = new CSAskOtherLadyShopInfo();

        req.uid = uid;

        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
            {
                if (cb != null)
                {
                    cb(resp);
                }
            }
        );
    }
}
