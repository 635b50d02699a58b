/*
 * On click, sends HideAll to Base's m_Girl and deactivates it, then sends Close to the
 * Panel-DayTaxisWindow window.
 */
using UnityEngine;

public class DayTaxis_Close : MonoBehaviour 
{
	void OnClick()
	{
		GameObject objUI = GameObject.FindWithTag("UI");
		
		objUI.GetComponent<Base>().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
		objUI.GetComponent<Base>().m_Girl.SetActive(false);
		
		Base.GetInit().GetWindow("Panel-DayTaxisWindow").SendMessage("Close",SendMessageOptions.DontRequireReceiver);
		
	}
}
