/*
 * Component whose OnClick callback takes no action when clicked.
 */
using UnityEngine;

public class CloseMovieWindow : MonoBehaviour 
{
	void OnClick()
	{
	}
}
