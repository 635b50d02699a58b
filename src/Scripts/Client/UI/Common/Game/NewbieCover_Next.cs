/*
 * A click sends Cover_Next to the target, advancing its guide by one step.
 */
using UnityEngine;

public class NewbieCover_Next : MonoBehaviour
{
    public GameObject m_Target_Obj = null;

    private void OnClick()
    {
        m_Target_Obj.SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }
}
