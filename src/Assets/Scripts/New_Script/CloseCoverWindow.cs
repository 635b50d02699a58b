/*
 * Checks for press-down, but runs nothing in either case.
 */
using UnityEngine;

public class CloseCoverWindow : MonoBehaviour 
{
	void OnPress( bool isDown )
	{
		if (isDown)
		{
		}
	}
}
