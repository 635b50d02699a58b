/*
 * Component whose OnClick callback takes no action when clicked.
 */
using UnityEngine;

public class MatchEntry_Close : MonoBehaviour 
{
	void OnClick()
	{
	}
}
