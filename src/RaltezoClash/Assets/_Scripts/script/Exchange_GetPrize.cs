/*
 * A click forwards GetPrize to the exchange UI panel, matching ExchangeWindow.GetPrize.
 */
using Newtonsoft.Json;
using UnityEngine;

public class Exchange_GetPrize : MonoBehaviour
{
    void OnClick()
    {
        //发送交换
        Base.GetInit().GetWindow("Panel-Exchange-UI").SendMessage("GetPrize", SendMessageOptions.DontRequireReceiver);
    }
}
