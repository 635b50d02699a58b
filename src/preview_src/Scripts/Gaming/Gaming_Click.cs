/*
 * Forwards a click on this object to m_DestObj as Card_Click.
 */
using UnityEngine;

public class Gaming_Click : MonoBehaviour {

	public GameObject			m_DestObj;
	
	void
	OnClick()
	{
		m_DestObj.SendMessage( "Card_Click", SendMessageOptions.DontRequireReceiver );
	}	
}
