/*
 * Clicking only activates the LuckyRollWindow panel and sends it no message.
 */
using UnityEngine;

public class WorldMapToLotteryWindow : MonoBehaviour {
	
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-LuckyRollWindow").SetActive(true);
	}
	
}
