/*
 * Click resets the gaming window to this button's Inspector-set mode, m_eType.
 */
using UnityEngine;

public class Gaming_Switch : MonoBehaviour {

	public EUI_Type				m_eType						= EUI_Type.Gaming_Gold;
	
	void
	OnClick()
	{
		Base.GetInit().GetWindow( "Panel-GamingWindow" ).SendMessage( "Reset", m_eType, SendMessageOptions.DontRequireReceiver );
	}	
}
