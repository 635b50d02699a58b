/*
 * Detail button: a click asks the root element to show its detail, and drag and press events go to
 * the suit achievement window so that it still scrolls.
 */
using UnityEngine;

public class SuitAchieve_Element_Detail : MonoBehaviour
{
    public GameObject m_Root;
    void OnClick()
    {
        m_Root.SendMessage("ShowDetail", SendMessageOptions.DontRequireReceiver);
    }

    void OnDrag(Vector2 delta)
    {
        Base.GetInit().GetWindow("Panel-SuitAchieveWindow").SendMessage("DragEvent", delta, SendMessageOptions.DontRequireReceiver);
    }

    void OnPress(bool isDown)
    {
        Base.GetInit().GetWindow("Panel-SuitAchieveWindow").SendMessage("PressEvent", isDown, SendMessageOptions.DontRequireReceiver);
    }
}
