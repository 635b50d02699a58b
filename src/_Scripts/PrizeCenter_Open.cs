using UnityEngine;

public class PrizeCenter_Open : MonoBehaviour {

	void OnClick()
	{
	}

}
