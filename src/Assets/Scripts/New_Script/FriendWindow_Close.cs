/*
 * On click, sends Close to the Panel-FriendWindow window.
 */
using UnityEngine;

public class FriendWindow_Close : MonoBehaviour 
{
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-FriendWindow").SendMessage("Close", SendMessageOptions.DontRequireReceiver);
	}
}
