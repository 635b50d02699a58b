/*
 * Component whose OnPress callback ignores both press and release.
 */
using UnityEngine;

public class CloseSuperfluityWindow : MonoBehaviour 
{
	void OnPress( bool isDown )
	{
	}
}
