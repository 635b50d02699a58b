/*
 * Turns on DebugLogManager logging at start, and each frame shows 1/deltaTime without decimals in
 * the UILabel: a deltaTime of 0.02 shows FPS:50.
 */
using UnityEngine;

public class FPS : MonoBehaviour 
{
	void Start()
	{
		DebugLogManager.EnableLog = true;
	}
	
	void Update()
	{
		string str = string.Format("FPS:{0:f0}", 1f / Time.deltaTime);
		GetComponent<UILabel>().text = str;
	}
}
