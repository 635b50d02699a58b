/*
 * Closes the PK screens. The Ain, Other and UI panels are each sent HideAll, deactivated and then
 * removed with DeleteWindow, in that order per panel. Afterwards the other player's shop window
 * and its scene are reactivated.
 */
using UnityEngine;

public class PK_UI_Close : MonoBehaviour {
	
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage ("HideAll", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetWindow("Panel-PK-BG-Ain").SetActive (false);
		Base.GetInit().DeleteWindow("Panel-PK-BG-Ain");
		
		Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage ("HideAll", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetWindow("Panel-PK-BG-Other").SetActive (false);
		Base.GetInit().DeleteWindow("Panel-PK-BG-Other");

		Base.GetInit().GetWindow("Panel-PK-UI").SendMessage ("HideAll", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetWindow("Panel-PK-UI").SetActive (false);
		Base.GetInit().DeleteWindow("Panel-PK-UI");
		
		Base.GetInit().GetWindow("Panel-OtherPlayerShop").SetActive (true);
		Base.GetInit().GetScene("OtherPlayerShop-Scene").SetActive (true);
	}
	
}
