/*
 * Forwards drag deltas and press state to the main camera as messages that need no receiver.
 */
using UnityEngine;

public class Drag_Camera : MonoBehaviour {
    void OnDrag (Vector2 delta) 
    {
        Camera.main.SendMessage("DragEvent", delta, SendMessageOptions.DontRequireReceiver);
    }
    
    void OnPress (bool isDown)
    {
        Camera.main.SendMessage("PressEvent", isDown, SendMessageOptions.DontRequireReceiver);
    }
}
