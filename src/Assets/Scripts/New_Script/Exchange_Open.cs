/*
 * A click opens a 1.5 s loading overlay, hides the world map and sends DeleteLevel to Base.
 * EventFun then opens the exchange screens and advances the exchange cover panel.
 */
using UnityEngine;

public class Exchange_Open : MonoBehaviour 
{
	void OnClick()
	{
		SmallLoading.GetInit().Open(1.5f,true);
		// EventFun runs at 1.45 s, just before the overlay closes.
		Invoke("EventFun",1.45f);
		
		Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);		
		Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
	}
	
	void EventFun()
	{
		// The background panel is activated before HideAll and HideGirl are sent; the UI panel is
		// then activated and sent Reset.
		Base.GetInit().GetWindow("Panel-Exchange-BG").SetActive(true);
		Base.GetInit().GetWindow("Panel-Exchange-BG").SendMessage("HideAll",SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetWindow("Panel-Exchange-BG").SendMessage("HideGirl",SendMessageOptions.DontRequireReceiver);
	
		Base.GetInit().GetWindow("Panel-Exchange-UI").SetActive(true);
		Base.GetInit().GetWindow("Panel-Exchange-UI").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
		
		Base.GetInit().GetWindow("Panel-Cover-Exchange").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
	}
}
