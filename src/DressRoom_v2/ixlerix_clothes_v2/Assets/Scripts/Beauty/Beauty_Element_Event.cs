/*
 * Forwards input on a beauty item: a click calls SelectOne on m_Root, while drags and presses are
 * broadcast to every receiver in the beauty UI window.
 */
using UnityEngine;

public class Beauty_Element_Event : MonoBehaviour
{
    public GameObject m_Root;
    private GameObject m_UI = null;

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

        // BroadcastMessage reaches the window and all of its children, so each receiver there gets
        // the delta.
        Base.GetInit().GetWindow("Panel-Beauty-UI").BroadcastMessage("DragEvent", delta, SendMessageOptions.DontRequireReceiver);
    }

    void OnPress(bool isDown)
    {
        if (null == m_UI)
        {
            m_UI = GameObject.FindWithTag("UI");
        }

        Base.GetInit().GetWindow("Panel-Beauty-UI").BroadcastMessage("PressEvent", isDown, SendMessageOptions.DontRequireReceiver);
    }
}
