using UnityEngine;

public class WorldMapToAttireMagic : MonoBehaviour {
	
	void OnClick()
	{
	}
	
}
