/*
 * On click, asks the world map window to run MissionTaxis_Open.
 */
using UnityEngine;

public class MissionTaxis_Open : MonoBehaviour {

	void OnClick()
	{
		Base.GetInit ().GetWindow ("Panel-WorldMapWindow").SendMessage("MissionTaxis_Open", SendMessageOptions.DontRequireReceiver);

	}
}
