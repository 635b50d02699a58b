/*
 * Asks the server for the comment reward. On a result of 2 it overwrites the player's gem and gold
 * totals with the reply's values and sets misComment to 1. The callback always receives the raw
 * reply.
 */
using System;
using Newtonsoft.Json.Linq;

public class CommentHelper : Singleton<CommentHelper>
{
    public void OnAskCommentPrize(Action<JObject> cb)
    {
        CSAskCommentPrize data_obj = new CSAskCommentPrize();
        UnityHttpHelper.InStance().PostLit(data_obj, 0x2710, delegate (JObject resp) {
            int result = int.Parse(resp["result"].ToString());
            if (result == 2)
            {
                int gem = int.Parse(resp["gem"].ToString());
                int gold = int.Parse(resp["gold"].ToString());
                Singleton<PlayerHelper>.InStance().SetGem(gem);
                Singleton<PlayerHelper>.InStance().SetMoney(gold);
                Singleton<PlayerHelper>.InStance().misComment = 1;
            }
            if (cb != null)
            {
                cb(resp);
            }
        }, false);
    }
}
