/*
 * Forwards drag deltas and press state from a map-switch element to the map-switch window's
 * DragEvent and PressEvent handlers.
 */
using UnityEngine;

public class MapSwitch_Element_Event : MonoBehaviour {

    void OnDrag(Vector2 delta)
    {
        Base.GetInit().GetWindow("Panel-MapSwitchWindow").SendMessage("DragEvent", delta, SendMessageOptions.DontRequireReceiver);
    }

    void OnPress(bool isDown)
    {
        Base.GetInit().GetWindow("Panel-MapSwitchWindow").SendMessage("PressEvent", isDown, SendMessageOptions.DontRequireReceiver);
    }
}
