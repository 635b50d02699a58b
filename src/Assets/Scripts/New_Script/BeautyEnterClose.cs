/*
 * Component whose OnClick callback runs nothing when clicked.
 */
using UnityEngine;

public class BeautyEnterClose : MonoBehaviour 
{
	void OnClick()
	{
		
		
		
		
	}
}
