/*
 * Forwards input from a change-clothing row. Clicks go to m_Root's SelectOne. Drags and presses
 * are broadcast to the ChangeClothing panel and all of its children, and a press-down also
 * triggers m_Root's PressOne.
 */
using UnityEngine;

public class Clothing_Element_Change_Event : MonoBehaviour {

	public GameObject m_Root;

	GameObject m_UI = null;

	void OnClick()
	{
		m_Root.SendMessage("SelectOne",SendMessageOptions.DontRequireReceiver);
	}

	void OnDrag(Vector2 delta)
	{
		if( null == (GameObject)m_UI ) {
			m_UI = GameObject.FindWithTag("UI");
		}
		
		Base.GetInit().GetWindow("Panel-ChangeClothing").BroadcastMessage("DragEvent", delta ,SendMessageOptions.DontRequireReceiver);
	}
	
	void OnPress(bool isDown)
	{
		if( null == (GameObject)m_UI ) {
			m_UI = GameObject.FindWithTag("UI");
		}
		
		Base.GetInit().GetWindow("Panel-ChangeClothing").BroadcastMessage("PressEvent", isDown ,SendMessageOptions.DontRequireReceiver);
		
		if (isDown == true)
		{
			m_Root.SendMessage("PressOne", SendMessageOptions.DontRequireReceiver);
		}
	}
}
