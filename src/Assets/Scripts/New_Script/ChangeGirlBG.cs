/*
 * On click, sends ChageBG to the Panel-ChangeClothing window.
 */
using UnityEngine;

public class ChangeGirlBG : MonoBehaviour 
{
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("ChageBG", SendMessageOptions.DontRequireReceiver);
	}
}
