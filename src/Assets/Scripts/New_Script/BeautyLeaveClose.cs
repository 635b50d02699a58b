/*
 * Component whose OnClick callback takes no action when clicked.
 */
using UnityEngine;

public class BeautyLeaveClose : MonoBehaviour 
{
	void OnClick()
	{
	}
}
