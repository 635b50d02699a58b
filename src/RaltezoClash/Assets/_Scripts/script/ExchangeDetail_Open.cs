/*
 * A click asks the exchange UI panel to show the detail window and the exchange cover panel to
 * advance.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ExchangeDetail_Open : MonoBehaviour
{
    void OnClick()
    {
        Base.GetInit().GetWindow("Panel-Exchange-UI").SendMessage("ShowExchangeDetail", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-Exchange").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }
}
