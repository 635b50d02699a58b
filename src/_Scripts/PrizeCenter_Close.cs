/*
 * Receives click events through an OnClick handler that takes no action.
 */
using UnityEngine;

public class PrizeCenter_Close : MonoBehaviour {

	void OnClick()
	{
	}

}
