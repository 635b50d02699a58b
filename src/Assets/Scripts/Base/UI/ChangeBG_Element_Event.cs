/*
 * Forwards input on a background entry: clicks go to m_Root as SelectOne, while drags and presses
 * are broadcast to every object under the Panel-ChangeClothing window as DragEvent and PressEvent.
 */
using UnityEngine;

public class ChangeBG_Element_Event : MonoBehaviour
{
    public GameObject m_Root;

    void OnClick() {
        m_Root.SendMessage("SelectOne", SendMessageOptions.DontRequireReceiver);
    }

    void OnDrag(Vector2 delta) {
        Base.GetInit().GetWindow("Panel-ChangeClothing").BroadcastMessage("DragEvent", delta, SendMessageOptions.DontRequireReceiver);
    }

    void OnPress(bool isDown) {
        Base.GetInit().GetWindow("Panel-ChangeClothing").BroadcastMessage("PressEvent", isDown, SendMessageOptions.DontRequireReceiver);
    }
}
