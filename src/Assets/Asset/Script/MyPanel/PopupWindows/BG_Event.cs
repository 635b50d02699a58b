/*
 * Relays this object's drag deltas and press state to m_Root as DragEvent and PressEvent messages.
 */
using UnityEngine;

public class BG_Event : MonoBehaviour {

	public GameObject m_Root;

	void OnDrag (Vector2 delta) {
		m_Root.SendMessage ("DragEvent", delta, SendMessageOptions.DontRequireReceiver);
	}

	void OnPress (bool isDown) {
		m_Root.SendMessage ("PressEvent", isDown, SendMessageOptions.DontRequireReceiver);
	}
}
