/*
 * Component whose OnClick callback runs nothing when clicked.
 */
using UnityEngine;

public class CloseMaterialEncourage : MonoBehaviour 
{
	void OnClick()
	{
		
		
		
	}
}
