/*
 * A click opens a 5 s loading overlay and, 1.45 s later, tears down the exchange screens and
 * returns to the world map.
 */
using UnityEngine;

public class Exchange_Close : MonoBehaviour 
{
	void OnClick()
	{
		SmallLoading.GetInit().Open(5f,true);
		Invoke("ToWorldMap",1.45f);
	}
	
	void ToWorldMap()
	{
		// HideAll is sent while the panel is still active. All three exchange windows are then
		// deleted before the world map comes back with Reset and Base receives ChangeLevel.
		Base.GetInit().GetWindow("Panel-Exchange-BG").SendMessage("HideAll",SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetWindow("Panel-Exchange-BG").SetActive(false);
		Base.GetInit().GetWindow("Panel-Exchange-UI").SetActive(false);
		
		Base.GetInit().DeleteWindow("Panel-Exchange-BG");
		Base.GetInit().DeleteWindow("Panel-Exchange-UI");
		Base.GetInit().DeleteWindow("Panel-ExchangeDetail");
		
		Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
		Base.GetInit().SendMessage("ChangeLevel",SendMessageOptions.DontRequireReceiver);
	}
}
