/*
 * Clicking activates the message center panel, passing it no data or reset.
 */
using UnityEngine;

public class MessageCenter_Open : MonoBehaviour {

	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-MessageCenter").SetActive(true);
	}

}
