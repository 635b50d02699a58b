/*
 * After a 1.45 s delay under the loading overlay, closes and deletes the mission confirm and
 * mission panels, then shows and resets the world map and asks Base to ChangeLevel. ToWorldMap is
 * reached only by its name through Invoke.
 */
using UnityEngine;

public class MissionToWorldMap : MonoBehaviour {
	
	void OnClick()
	{
		SmallLoading.GetInit().Open(5.0f, true);
		Invoke("ToWorldMap", 1.45f);
	}
	
	void ToWorldMap()
	{
		Base.GetInit ().GetWindow ("Panel-MissionConfirm").SetActive (false);
		Base.GetInit ().DeleteWindow ("Panel-MissionConfirm");

		Base.GetInit ().GetWindow ("Panel-Mission").SendMessage ("HideAll", SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().GetWindow ("Panel-Mission").SetActive (false);
		Base.GetInit ().DeleteWindow ("Panel-Mission");

		Base.GetInit ().GetWindow ("Panel-WorldMapWindow").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-WorldMapWindow").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
	}
	
}
