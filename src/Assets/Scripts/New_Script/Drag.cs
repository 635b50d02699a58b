/*
 * Forwards drag and press events as DragEvent and PressEvent to an ancestor chosen by m_nLevel.
 */
using UnityEngine;

public class Drag : MonoBehaviour 
{
	public int m_nLevel = 1;
	
	void OnDrag( Vector2 delta )
	{
		// A level of 1 targets the parent and 2 the grandparent; any other value forwards nothing.
		if (m_nLevel == 1)
		{
			transform.parent.SendMessage("DragEvent", delta , SendMessageOptions.DontRequireReceiver);
		}
		else if (m_nLevel == 2)
		{
			transform.parent.parent.SendMessage("DragEvent", delta , SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	void OnPress( bool isDown )
	{
		if (m_nLevel == 1)
		{
			transform.parent.SendMessage("PressEvent", isDown , SendMessageOptions.DontRequireReceiver);
		}
		else if (m_nLevel == 2)
		{
			transform.parent.parent.SendMessage("PressEvent", isDown , SendMessageOptions.DontRequireReceiver);
		}
	}
}
