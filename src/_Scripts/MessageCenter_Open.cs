using UnityEngine;

public class MessageCenter_Open : MonoBehaviour {

	void OnClick()
	{

	}

}
