/*
 * Hides and deactivates the root Base's girl model, then leaves the WeekTaxisWindow panel to close
 * itself through its Close receiver.
 */
using UnityEngine;

public class WeekTaxis_Close : MonoBehaviour {
	
	void OnClick()
	{
		GameObject Root = GameObject.FindWithTag ("UI");
		Root.GetComponent<Base>().m_Girl.SendMessage ("HideAll", SendMessageOptions.DontRequireReceiver);
		Root.GetComponent<Base>().m_Girl.SetActive (false);

		Base.GetInit().GetWindow("Panel-WeekTaxisWindow").SendMessage ("Close", SendMessageOptions.DontRequireReceiver);
	}
	
}
