/*
 * Relays input on a depot row: clicks go to the row root's SelectOne, while drags and presses go
 * to the material depot window's DragEvent and PressEvent handlers.
 */
using UnityEngine;

public class Material_Element_Event : MonoBehaviour {

    public GameObject m_Root;

    void OnClick()
    {
        this.m_Root.SendMessage("SelectOne", SendMessageOptions.DontRequireReceiver);
    }

    void OnDrag(Vector2 delta)
    {
        Base.GetInit().GetWindow("Panel-Material-Depot").SendMessage("DragEvent", delta, SendMessageOptions.DontRequireReceiver);
    }

    void OnPress(bool isDown)
    {
        Base.GetInit().GetWindow("Panel-Material-Depot").SendMessage("PressEvent", isDown, SendMessageOptions.DontRequireReceiver);
    }
}
