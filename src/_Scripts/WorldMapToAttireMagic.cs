/*
 * Clicking opens the AttireMagic panel and sends it Reset right after activation.
 */
using UnityEngine;

public class WorldMapToAttireMagic : MonoBehaviour {
	
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-AttireMagic").SetActive(true);
		Base.GetInit().GetWindow("Panel-AttireMagic").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
	}
	
}
