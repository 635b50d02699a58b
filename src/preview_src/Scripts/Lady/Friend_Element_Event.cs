/*
 * Sends SelectOne to m_Root on click; on press or drag, looks up the object tagged UI once and
 * caches it in m_UI.
 */
using UnityEngine;

public class Friend_Element_Event : MonoBehaviour {

	public GameObject			m_Root;
	
	GameObject					m_UI;								//UI场景
	
	void
	OnClick() 
	{
		m_Root.SendMessage( "SelectOne", SendMessageOptions.DontRequireReceiver );
	}
	
	void
	OnDrag( Vector2 delta )
	{
		if( null == m_UI )
		{
			m_UI							= GameObject.FindWithTag( "UI" );
		}

	}
	
	void
	OnPress( bool isDown )
	{
		if( null == m_UI )
		{
			m_UI							= GameObject.FindWithTag( "UI" );
		}
		
		
	}

}
