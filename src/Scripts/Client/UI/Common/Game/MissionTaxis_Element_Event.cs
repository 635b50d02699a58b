/*
 * Forwards input on a mission score row: a click goes to the row root as SelectOne, while drags
 * and presses go to the Panel-MissionTaxis window as DragEvent and PressEvent, so that panel, not
 * the row, handles them.
 */
using UnityEngine;

public class MissionTaxis_Element_Event : MonoBehaviour
{
    public GameObject m_Root = null;

    private GameObject m_UI = null;

    private void OnClick()
    {
        // With DontRequireReceiver, a root that has no SelectOne method ignores the click instead
        // of raising a Unity error.
        m_Root.SendMessage("SelectOne", SendMessageOptions.DontRequireReceiver);
    }

    private void OnDrag(Vector2 delta)
    {
        if (null == m_UI)
        {
            m_UI = GameObject.FindWithTag("UI");
        }

        Base.GetInit().GetWindow("Panel-MissionTaxis").SendMessage("DragEvent", delta, SendMessageOptions.DontRequireReceiver);
    }

    private void OnPress(bool isDown)
    {
        if (null == m_UI)
        {
            m_UI = GameObject.FindWithTag("UI");
        }

        Base.GetInit().GetWindow("Panel-MissionTaxis").SendMessage("PressEvent", isDown, SendMessageOptions.DontRequireReceiver);
    }
}
