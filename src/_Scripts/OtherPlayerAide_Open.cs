/*
 * Receives press events through an OnPress handler that takes no action.
 */
using UnityEngine;

public class OtherPlayerAide_Open : MonoBehaviour {

	void OnPress(bool isDown)
	{

	}

}
