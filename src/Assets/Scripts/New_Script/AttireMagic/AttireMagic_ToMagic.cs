/*
 * Component whose OnClick callback takes no action when clicked.
 */
using UnityEngine;

public class AttireMagic_ToMagic : MonoBehaviour 
{
	void OnClick()
	{
	}
}
