/*
 * Forwards input from a clothing list row. Clicks go to m_Root's SelectOne, and drags and presses
 * go to the clothing list window by SendMessage. The UI-tagged object is looked up on a drag or
 * press only while m_UI is still null.
 */
using UnityEngine;

public class Clothing_Element_List_Event : MonoBehaviour {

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
	
		Base.GetInit().GetWindow("Panel-ClothingList").SendMessage("DragEvent", delta ,SendMessageOptions.DontRequireReceiver);
	}
	
	void OnPress(bool isDown)
	{
		if( null == (GameObject)m_UI ) {
			m_UI = GameObject.FindWithTag("UI");
		}
		Base.GetInit().GetWindow("Panel-ClothingList").SendMessage("PressEvent", isDown ,SendMessageOptions.DontRequireReceiver);
	}
}
