/*
 * Passes NGUI press and drag events from this object to m_Root's long-press timing.
 */
using UnityEngine;

public class LuckyRoll_Element_Event : MonoBehaviour
{
    public LuckyRoll_Element m_Root;

    void OnDrag(Vector2 delta)
    {
        m_Root.DragEvent();
    }
    void OnPress(bool isDown)
    {
        m_Root.PressEvent(isDown);

    }
    
}
