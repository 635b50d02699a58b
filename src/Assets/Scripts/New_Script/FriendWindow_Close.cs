using UnityEngine;

public class FriendWindow_Close : MonoBehaviour 
{
	void OnClick()
	{
	}
}
