/*
 * Receives click events through an OnClick handler that takes no action.
 */
using UnityEngine;

public class OtherPlayerAide_Close : MonoBehaviour {

	void OnClick()
	{

	}

}
