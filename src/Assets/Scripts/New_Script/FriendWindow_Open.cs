using UnityEngine;

public class FriendWindow_Open : MonoBehaviour 
{
	void OnClick()
	{
	}
}
