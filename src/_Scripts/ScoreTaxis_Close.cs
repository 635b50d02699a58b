/*
 * Closes the Theme-Taxis panel and returns to the Attire-Theme panel, sending it Reset on arrival.
 */
using UnityEngine;

public class ScoreTaxis_Close : MonoBehaviour {
	
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-Theme-Taxis").SetActive (false);
		Base.GetInit ().GetWindow ("Panel-Attire-Theme").SetActive (true);
		Base.GetInit().GetWindow("Panel-Attire-Theme").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
	}
	
}
