/*
 * Opens the HuoDong panel and passes the value 3 to its SetIndex receiver.
 */
using UnityEngine;

public class PrizeCenter_Open : MonoBehaviour {

	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-HuoDong").SetActive(true);
		Base.GetInit().GetWindow("Panel-HuoDong").SendMessage("SetIndex", 3, SendMessageOptions.DontRequireReceiver);
	}

}
