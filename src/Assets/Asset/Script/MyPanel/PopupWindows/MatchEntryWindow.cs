/*
 * Handles a match-entry window. Start sets its title from language entry 50148. Close opens the
 * small loading screen and, after 1.45 s, hides this window, shows and resets the world map and
 * sends ChangeLevel to Base. Each Open handler hides this window, then shows and resets one attire
 * panel. Display_Open and Theme_Open also show a prize-tip panel, and Theme_Open sends Cover_Next
 * to the to-theme cover.
 */
using UnityEngine;

public class MatchEntryWindow : MonoBehaviour {
	public GameObject m_Label_Title;

	// Use this for initialization
	void Start () {
		m_Label_Title.GetComponent<UILabel> ().text = LanguageHelper.InStance ().FindLanguage (50148);
	}
	
	void Reset () {
	
	}

	void Close () {
		SmallLoading.GetInit ().Open (5.0f, true);
		Invoke ("ToWorldMap", 1.45f);
	}

	void ToWorldMap () {
		Base.GetInit ().GetWindow ("Panel-MatchEntryWindow").SetActive (false);
		Base.GetInit ().GetWindow ("Panel-WorldMapWindow").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-WorldMapWindow").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().SendMessage ("ChangeLevel", SendMessageOptions.DontRequireReceiver);
	}

	void Beauty_Open () {
		Base.GetInit ().GetWindow ("Panel-MatchEntryWindow").SetActive (false);
		Base.GetInit ().GetWindow ("Panel-Attire-Beauty").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-Attire-Beauty").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
	}

	void Display_Open () {
		Base.GetInit ().GetWindow ("Panel-MatchEntryWindow").SetActive (false);
		Base.GetInit ().GetWindow ("Panel-Attire-Display").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-Attire-Display").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().GetWindow ("Panel-PrizeTip-Display").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-PrizeTip-Display").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
	}
	
	void Theme_Open () {
		Base.GetInit ().GetWindow ("Panel-MatchEntryWindow").SetActive (false);
		Base.GetInit ().GetWindow ("Panel-Attire-Theme").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-Attire-Theme").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().GetWindow ("Panel-PrizeTip-Theme").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-PrizeTip-Theme").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().GetWindow ("Panel-Cover-ToTheme").SendMessage ("Cover_Next", SendMessageOptions.DontRequireReceiver);
	}
}
