/*
 * One row of the order list. SetOrderData stores the order and shows its name. A click hides the
 * list, opens the detail panel, and sends it Reset followed by SetOrderData, so the data is not
 * cleared by the reset.
 */
using UnityEngine;

public class Order_Element : MonoBehaviour
{
    public GameObject m_NameObj = null;
    public GameObject m_PrizeLabel = null;

    /// <summary>
    /// Empty instance until SetOrderData, so a click before any data is set still forwards an
    /// object rather than null.
    /// </summary>
    private MissionOrderTle m_Data = new MissionOrderTle();

    private GameObject m_UI = null;

    private void SetOrderData(MissionOrderTle data)
    {
        m_Data = data;
        m_NameObj.GetComponent<UILabel>().text = m_Data.strName;
    }

    private void SelectOne()
    {

    }

    private void OnClick()
    {
        if (null == m_UI)
        {
            m_UI = GameObject.FindWithTag("UI");
        }

        // 订单详情OK
        Base.GetInit().GetWindow("Panel-OrderWindow").SetActive(false);

        // The detail panel is activated before it receives messages.
        Base.GetInit().GetWindow("Panel-OrderDetail").SetActive(true);
        Base.GetInit().GetWindow("Panel-OrderDetail").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-OrderDetail").SendMessage("SetOrderData", m_Data, SendMessageOptions.DontRequireReceiver);
    }
}
