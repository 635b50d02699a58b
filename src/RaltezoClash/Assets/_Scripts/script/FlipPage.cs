/*
 * A click sends PageNumAdd or PageNumReduce, chosen by m_bAdd, to the assigned target object;
 * there is no error if it has no handler.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

public class FlipPage : MonoBehaviour
{
    public GameObject m_DestObj;
    public bool m_bAdd = false;

    void OnClick()
    {
        if (m_bAdd)
        {
            m_DestObj.SendMessage("PageNumAdd", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            m_DestObj.SendMessage("PageNumReduce", SendMessageOptions.DontRequireReceiver);
        }
    }
}
