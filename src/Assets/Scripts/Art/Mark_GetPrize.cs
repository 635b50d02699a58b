/*
 * On click, asks the server for the rating-match prize using the player's uid. On a success result
 * it adds the returned money to the player, shows the item gain and sends GetPrize to the mark
 * panel. Any other result code is shown as a notice.
 */
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class Mark_GetPrize : MonoBehaviour {

    void OnClick()
    {
        CSAskRaterPrize askGetPrize = new CSAskRaterPrize();
        askGetPrize.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(askGetPrize, 10000, (JObject resp) =>
        {
            int nRet = (int)resp["result"];
            int nPrize = (int)resp["money"];

            Debug.Log(String.Format("领取评选赛奖励 {0}  {1}", nRet, nPrize));
            if (nRet == (int)CSResult.SUCCESS)
            {
                ItemDesc money = new ItemDesc();
                money.type = (int)EGameItemType.EITEM_TYPE_MONEY;
                // The prize amount goes into the first parameter and the second is left at zero.
                money.FillParam(nPrize, 0);
                Singleton<PlayerHelper>.InStance().AddItem(money);
                GameData.ShowItemGet(money);
                Base.GetInit().GetWindow("Panel-Attire-Mark").SendMessage("GetPrize", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                GameData.ShowNotice(nRet);
            }
        });
    }

}
