/*
 * On click, resets Panel-DepotWindow with m_ePart. Drag and press events are forwarded to
 * m_Target_Obj as DragEvent and PressEvent.
 */
using UnityEngine;

public class DepotPart : MonoBehaviour 
{
	public GameObject m_Target_Obj = null;
	public AttireTle.EAvtPart m_ePart;
	
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("Reset",m_ePart,SendMessageOptions.DontRequireReceiver);
	}
	
	void OnDrag( Vector2 delta )
	{
		m_Target_Obj .SendMessage("DragEvent", delta, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnPress( bool isDown )
	{
		m_Target_Obj .SendMessage("PressEvent", isDown, SendMessageOptions.DontRequireReceiver);
	}
}
