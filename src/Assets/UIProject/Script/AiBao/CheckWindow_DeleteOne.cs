/*
 * Forwards a click to Panel-CheckWindow's UnCheckOne, passing the slot index set on this
 * component.
 */
using UnityEngine;

public class CheckWindow_DeleteOne : MonoBehaviour
{
    public int m_nIndex;

    void OnClick()
    {
        Base.GetInit().GetWindow("Panel-CheckWindow").SendMessage("UnCheckOne", m_nIndex, SendMessageOptions.DontRequireReceiver);
    }
}
