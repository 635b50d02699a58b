/*
 * On click, asks the world map window to run FreeChange_Open.
 */
using UnityEngine;

public class WorldMapToChange : MonoBehaviour {
	
	void OnClick()
	{
		Base.GetInit().GetWindow ("Panel-WorldMapWindow").SendMessage ("FreeChange_Open", SendMessageOptions.DontRequireReceiver);
	}
}
