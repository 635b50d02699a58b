/*
 * Component whose OnPress callback ignores both press and release.
 */
using UnityEngine;

public class FriendWindow_Close_Press : MonoBehaviour 
{
	void OnPress( bool isDown )
	{
	}
}
