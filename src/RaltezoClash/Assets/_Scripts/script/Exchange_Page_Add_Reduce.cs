/*
 * A click sends Index_Add to the exchange UI panel when m_bAdd is true and Index_Reduce otherwise;
 * no error arises if nothing handles it.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

public class Exchange_Page_Add_Reduce : MonoBehaviour
{
    public bool m_bAdd = true;

    void OnClick()
    {
        if (m_bAdd)
        {
            Base.GetInit().GetWindow("Panel-Exchange-UI").SendMessage("Index_Add", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Base.GetInit().GetWindow("Panel-Exchange-UI").SendMessage("Index_Reduce", SendMessageOptions.DontRequireReceiver);
        }
    }
}
