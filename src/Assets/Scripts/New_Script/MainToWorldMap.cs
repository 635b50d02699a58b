/*
 * Component whose OnClick callback takes no action when clicked.
 */
using UnityEngine;

public class MainToWorldMap : MonoBehaviour 
{
	void OnClick()
	{
	}
}
