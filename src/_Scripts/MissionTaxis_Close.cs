/*
 * Shows the loading overlay. After 1.45 s, ToWorldMap, which Invoke calls by name, hides and
 * deletes the MissionTaxis panel, shows and resets the world map, and asks Base to ChangeLevel.
 */
using UnityEngine;

public class MissionTaxis_Close : MonoBehaviour {

	void OnClick()
	{
		SmallLoading.GetInit().Open(5.0f, true);
		Invoke("ToWorldMap", 1.45f);
	}

	void ToWorldMap()
	{
		Base.GetInit ().GetWindow ("Panel-MissionTaxis").SetActive (false);
		Base.GetInit ().DeleteWindow ("Panel-MissionTaxis");

		Base.GetInit ().GetWindow ("Panel-WorldMapWindow").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-WorldMapWindow").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
	}

}
