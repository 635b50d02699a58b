/*
 * Forwards drag and press events to m_Target as DragEvent and PressEvent.
 */
using UnityEngine;

public class Drag_Target : MonoBehaviour 
{
	public GameObject m_Target;
	
	void OnDrag( Vector2 delta )
	{
		m_Target.SendMessage("DragEvent", delta, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnPress( bool isDown )
	{
		m_Target.SendMessage("PressEvent", isDown, SendMessageOptions.DontRequireReceiver);
	}
}
