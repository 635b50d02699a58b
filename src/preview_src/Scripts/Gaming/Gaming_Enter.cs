/*
 * Click asks the gaming window to enter its current mode.
 */
using UnityEngine;

public class Gaming_Enter : MonoBehaviour {
	
	void
	OnClick()
	{
		Base.GetInit().GetWindow( "Panel-GamingWindow" ).SendMessage( "EnterCurMode", SendMessageOptions.DontRequireReceiver );
	}	
}
