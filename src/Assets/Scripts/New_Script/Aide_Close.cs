/*
 * Component whose OnClick callback takes no action when clicked.
 */
using UnityEngine;

public class Aide_Close : MonoBehaviour 
{
	void OnClick()
	{
	}
}
