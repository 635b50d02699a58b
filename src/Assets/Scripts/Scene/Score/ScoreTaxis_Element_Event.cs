/*
 * Relays input on a row. Clicks go to m_Root as SelectOne, and drags and presses go to the
 * "Panel-Theme-Taxis" window as DragEvent and PressEvent.
 */
using UnityEngine;

public class ScoreTaxis_Element_Event : MonoBehaviour {

    public GameObject m_Root;
    private GameObject m_UI;

    void OnClick()
    {
        m_Root.SendMessage("SelectOne", SendMessageOptions.DontRequireReceiver);
    }

    void OnDrag(Vector2 delta)
    {
        if (null == m_UI)
        {
            m_UI = GameObject.FindWithTag("UI");
        }
        Base.GetInit().GetWindow("Panel-Theme-Taxis").SendMessage("DragEvent", delta, SendMessageOptions.DontRequireReceiver);
    }

    void OnPress(bool isDown)
    {
        if (null == m_UI)
        {
            m_UI = GameObject.FindWithTag("UI");
        }
        // isDown is passed on unchanged, so the window sees both the press and the release.
        Base.GetInit().GetWindow("Panel-Theme-Taxis").SendMessage("PressEvent", isDown, SendMessageOptions.DontRequireReceiver);
    }
}
