/*
 * Confirms an order against a chosen attire. SetOrderData stores the order, and SetAttireID stores
 * the attire and writes a localized confirmation sentence. CommitOrder swaps the confirm and
 * clothing list panels for the result panel and primes that panel with the order. It then asks the
 * server to finish the order with the attire. Both setters should run before CommitOrder, because
 * the request sends their stored IDs.
 */
using UnityEngine;
using System;
using Newtonsoft.Json.Linq;
public class OrderConfirm : MonoBehaviour
{
    /// <summary>
    /// Starts as an empty instance, so CommitOrder never reads a null order even if SetOrderData
    /// was not called.
    /// </summary>
    private MissionOrderTle m_OrderData = new MissionOrderTle();
    private int m_nAttireID = 0;

    public GameObject m_InfoLabel = null;

    private void SetOrderData(MissionOrderTle data)
    {
        m_OrderData = data;
    }

    private void SetAttireID(int nID)
    {
        m_nAttireID = nID;

        AttireTle tAttire = Singleton<AttireTleHelper>.InStance().FindAttireTle(m_nAttireID);
        // An attire ID with no table entry clears the label instead of showing a partial sentence.
        if (tAttire == null)
        {
            m_InfoLabel.GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            string strInfo = string.Empty;

            // Sentence is Info1 text, then the attire name, then Info2 text, with no separators
            // added.
            strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(LanguageHelper.eCommon.OrderConfirm_Info1);
            strInfo += string.Format("{0}", tAttire.strName);
            strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(LanguageHelper.eCommon.OrderConfirm_Info2);

            m_InfoLabel.GetComponent<UILabel>().text = strInfo;
        }
    }

    private void CommitOrder()
    {
        Base.GetInit().GetWindow("Panel-OrderConfirm").SetActive(false);
        Base.GetInit().GetWindow("Panel-ClothingList").SetActive(false);
        // The result panel is activated and given Reset and SetOrderData before the request is
        // sent, so it holds the order ID when the response arrives.
        Base.GetInit().GetWindow("Panel-OrderResult").SetActive(true);

        Base.GetInit().GetWindow("Panel-OrderResult").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-OrderResult").SendMessage("SetOrderData", m_OrderData, SendMessageOptions.DontRequireReceiver);


        // On success the response holds "order" and "flag". Each item in "gold" is passed to
        // GameData.ShowItemGet. The order and flag are wrapped in an OrderResult for the result
        // panel, which matches it by order ID. Any other result code is shown through
        // GameData.ShowNotice.
        Singleton<PlayerMissionHelper>.InStance().OnAskFinishOrdersMission(m_OrderData.nOrderID, m_nAttireID,(Action<JObject>)((JObject resp) =>
        {
            int result = (int)resp["result"];
            if (result == (int)MainClient.NetworkDefine.PlayerResult.Success)
            {
                int order = (int)resp["order"];
                int flag = (int)resp["flag"];
                resp["gold"].ToObject<System.Collections.Generic.List<ItemDesc>>().ForEach(GameData.ShowItemGet);
                OrderResult orderresult = new OrderResult();
                orderresult.nID = order;
                orderresult.nResult = flag;
                Base.GetInit().GetWindow("Panel-OrderResult").SendMessage("SetOrderResult", orderresult, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                GameData.ShowNotice(result);
            }
        }));
    }
}
