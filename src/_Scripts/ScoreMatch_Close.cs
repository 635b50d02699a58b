/*
 * Hides and deactivates the girl model held by the UI-tagged root's Base, then swaps the
 * Attire-Mark panel for the Attire-Beauty panel and sends it Reset.
 */
using UnityEngine;

public class ScoreMatch_Close : MonoBehaviour {
	
	void OnClick()
	{
		GameObject Root = GameObject.FindWithTag ("UI");
		Root.GetComponent<Base>().m_Girl.SendMessage ("HideAll", SendMessageOptions.DontRequireReceiver);
		Root.GetComponent<Base>().m_Girl.SetActive (false);

		Base.GetInit().GetWindow("Panel-Attire-Mark").SetActive (false);
		Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive (true);
		Base.GetInit().GetWindow("Panel-Attire-Beauty").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
	}
	
}
