/*
 * On click, sends its layout state and then its part upward, so SetState runs before SetPart.
 */
using UnityEngine;

public class ChangeClothingStateChange : MonoBehaviour
{
    public int m_nState;
    public AttireTle.EAvtPart m_Part;

    void OnClick()
    {
        SendMessageUpwards("SetState", m_nState, SendMessageOptions.DontRequireReceiver);
        SendMessageUpwards("SetPart", m_Part, SendMessageOptions.DontRequireReceiver);
    }
}
