/*
 * Shows the outcome of a committed order. SetOrderData stores the order and clears the result
 * text. SetOrderResult fills in the failure or success text once a matching server result arrives.
 * Close returns to the order list and sends it Reset.
 */
using UnityEngine;

public class OrderResultWindow : MonoBehaviour
{
    public GameObject m_Title_Label = null;
    public GameObject m_NameObj = null;
    public GameObject m_Prize_Label = null;

    private MissionOrderTle m_OrderData = new MissionOrderTle();

    private void Start()
    {
        m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(LanguageHelper.eCommon.OrderResult_Title);
    }

    private void Reset()
    {

    }

    private void SetOrderData(MissionOrderTle data)
    {
        m_OrderData = data;
        m_NameObj.GetComponent<UILabel>().text = string.Empty;
    }

    /// <summary>
    /// Results whose ID differs from the stored order are ignored. A flag of 0 shows strFailed, 1
    /// shows strOk, and any other value leaves the label empty, as SetOrderData left it.
    /// </summary>
    private void SetOrderResult(OrderResult result)
    {
        if (result.nID == m_OrderData.nOrderID)
        {
            if (result.nResult == 0)
            {
                m_NameObj.GetComponent<UILabel>().text = m_OrderData.strFailed;
            }
            else if (result.nResult == 1)
            {
                m_NameObj.GetComponent<UILabel>().text = m_OrderData.strOk;
            }
        }
    }

    /// <summary>
    /// Reopens the order list and sends it Reset so its rows are rebuilt from the player's current
    /// orders.
    /// </summary>
    private void Close()
    {
        Base.GetInit().GetWindow("Panel-OrderResult").SetActive(false);

        // 订单详情/订单完成OK
        Base.GetInit().GetWindow("Panel-OrderWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-OrderWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

    }
}
