/*
 * A click sends SelectOne with this button's m_nIndex to the exchange UI panel.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

public class Exchange_SelectOne : MonoBehaviour
{
    public int m_nIndex = 0;

    void OnClick()
    {
        Base.GetInit().GetWindow("Panel-Exchange-UI").SendMessage("SelectOne", m_nIndex, SendMessageOptions.DontRequireReceiver);
    }
}
