/*
 * Component whose OnClick callback takes no action when clicked.
 */
using UnityEngine;

public class BeautyEnterOpen : MonoBehaviour 
{
	void OnClick()
	{
	}
}
