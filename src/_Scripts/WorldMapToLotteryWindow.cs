using UnityEngine;

public class WorldMapToLotteryWindow : MonoBehaviour {
	
	void OnClick()
	{
	}
	
}
