/*
 * Order detail panel. Start sets the localized title. SetOrderData stores the order and shows its
 * description. Close returns to the order list and sends it Reset to rebuild its rows.
 * OrderDetailToClothingList opens the clothing list with the same order and then hides this panel.
 */
using UnityEngine;

public class OrderDeTail : MonoBehaviour
{
    public GameObject m_Title_Label = null;
    public GameObject m_NameObj = null;

    /// <summary>
    /// Empty instance until SetOrderData, so forwarding to the clothing list never passes null.
    /// </summary>
    private MissionOrderTle m_Data = new MissionOrderTle();

    private void Start()
    {
        m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(LanguageHelper.eCommon.OrderDetail_Title);
    }

    private void Reset()
    {

    }

    private void SetOrderData(MissionOrderTle data)
    {
        m_Data = data;
        m_NameObj.GetComponent<UILabel>().text = m_Data.strDesc;
    }

    private void Close()
    {
        Base.GetInit().GetWindow("Panel-OrderDetail").SetActive(false);

        // 订单详情OK
        Base.GetInit().GetWindow("Panel-OrderWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-OrderWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    private void OrderDetailToClothingList()
    {
        Base.GetInit().GetWindow("Panel-ClothingList").SetActive(true);
        // The clothing list is activated before it is messaged, and it is reset with
        // AttireTle.EAvtPart.AVTMAX before it receives the order. This panel is hidden only
        // afterwards.
        Base.GetInit().GetWindow("Panel-ClothingList").SendMessage("Reset", AttireTle.EAvtPart.AVTMAX, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-ClothingList").SendMessage("SetOrderData", m_Data, SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetWindow("Panel-OrderDetail").SetActive(false);
    }
}
