/*
 * Component whose OnClick callback takes no action when clicked.
 */
using UnityEngine;

public class AttireMagic_GetPrize : MonoBehaviour 
{
	void OnClick()
	{
	}
}
