/*
 * Component whose OnClick callback takes no action when clicked.
 */
using UnityEngine;

public class CloseNewbieWindow : MonoBehaviour 
{
	void OnClick()
	{
	}
}
