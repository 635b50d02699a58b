/*
 * On click, activates Panel-FriendWindow and sends it Reset.
 */
using UnityEngine;

public class FriendWindow_Open : MonoBehaviour 
{
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-FriendWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-FriendWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
	}
}
