/*
 * Component whose OnClick callback runs nothing when clicked.
 */
using UnityEngine;

public class MainToTitle : MonoBehaviour 
{
	void OnClick()
	{
		
		
		
		
	}
	
}
