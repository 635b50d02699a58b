/*
 * Drives the map character's facing and the popup shown over it. Reset faces the character right,
 * clears the popups and reshows the right one. Show_Girl_UI looks up the current map point: a
 * mission point shows the normal popup, and a point with no mission shows a switch arrow toward a
 * higher or lower map number.
 */
using UnityEngine;

public class Girl_Status : MonoBehaviour {

	public GameObject m_Normal_Obj;
	public GameObject m_Switch_Last_Obj;
	public GameObject m_Switch_Next_Obj;
	public GameObject m_Left_Obj;
	public GameObject m_Right_Obj;

	void Reset () {
		Girl_Right ();
		// Hiding first leaves only the popup that Show_Girl_UI picks visible.
		Hide_Girl_UI ();
		Show_Girl_UI ();
	}

	void Girl_Left () {
		m_Left_Obj.SetActive (true);
		m_Right_Obj.SetActive (false);
	}

	void Girl_Right () {
		m_Left_Obj.SetActive (false);
		m_Right_Obj.SetActive (true);
	}

	void Show_Girl_UI () {
		MissionPoint temp = MapHelper.InStance ().FindMapMissionPoint (GameData.m_nCurPoint);
		if (temp != null) {
			if (temp.nMissionID == 0) {
				// A no-mission point whose destination is its own map shows no popup at all.
				if (temp.nToWhere == temp.nMap) {
					return;
				}
				if (temp.nToWhere > temp.nMap) {
					m_Switch_Next_Obj.SetActive (true);
				}
				else if (temp.nToWhere < temp.nMap) {
					m_Switch_Last_Obj.SetActive (true);
				}
			}
			else {
				m_Normal_Obj.SetActive (true);
				m_Normal_Obj.BroadcastMessage ("RefreshNewbie", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void Hide_Girl_UI () {
		m_Normal_Obj.SetActive (false);
		m_Switch_Last_Obj.SetActive (false);
		m_Switch_Next_Obj.SetActive (false);
	}
}
