/*
 * On click, opens the quick-buy window and resets it to the power purchase type.
 */
using UnityEngine;

public class Buy_Power : MonoBehaviour
{
    void OnClick()
    {
        Base.GetInit().GetWindow("Panel-QuickBuyWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-QuickBuyWindow").SendMessage("Reset", EUI_Type.QuickBuy_Power, SendMessageOptions.DontRequireReceiver);
    }
}
