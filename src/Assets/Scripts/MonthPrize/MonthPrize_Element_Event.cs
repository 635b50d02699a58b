/*
 * Forwards input on a reward cell: a click goes to m_Root as SelectOne, while drag deltas and
 * press state go to the month prize window as DragEvent and PressEvent.
 */
using UnityEngine;

public class MonthPrize_Element_Event : MonoBehaviour
{
    public GameObject m_Root;
    //-------------------------
    private void OnClick()
    {
        // m_Root must hold the MonthPrize_Element for this cell; without a receiver the click is
        // dropped silently.
        m_Root.SendMessage("SelectOne", SendMessageOptions.DontRequireReceiver);
    }
    //-------------------------
    private void OnDrag(Vector2 delta)
    {
        Base.GetInit().GetWindow("Panel-MonthPrizeWindow").SendMessage("DragEvent", delta, SendMessageOptions.DontRequireReceiver);
    }
    //-------------------------
    private void OnPress(bool isDown)
    {
        Base.GetInit().GetWindow("Panel-MonthPrizeWindow").SendMessage("PressEvent", isDown, SendMessageOptions.DontRequireReceiver);
    }
    //-------------------------
}
