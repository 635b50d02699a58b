/*
 * A click opens a 1.5 s loading overlay, hides the world map and sends DeleteLevel to Base.
 * EventFun then opens and resets the achievement panel and advances both achievement cover panels.
 */
using UnityEngine;

public class Achieve_Open : MonoBehaviour 
{
	void OnClick()
	{
		SmallLoading.GetInit().Open(1.5f,true);
		// EventFun runs at 1.45 s, just before the 1.5 s overlay closes.
		Invoke("EventFun",1.45f);
		
		Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);		
		Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
	}
	
	void EventFun()
	{
		Base.GetInit().GetWindow("Panel-Achievement").SetActive(true);
		Base.GetInit().GetWindow("Panel-Achievement").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		
		Base.GetInit().GetWindow("Panel-Cover-Achieve").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetWindow("Panel-Cover-SuitAchieve").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
	}
}
