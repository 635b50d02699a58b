/*
 * Click runs a draw in the gaming window with count 0.
 */
using UnityEngine;

public class Gaming_Play : MonoBehaviour {

	void
	OnClick()
	{
		Base.GetInit().GetWindow( "Panel-GamingWindow" ).SendMessage( "ExecGaming", 0, SendMessageOptions.DontRequireReceiver );
	}	
}
