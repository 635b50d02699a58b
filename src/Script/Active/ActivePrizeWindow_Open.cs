/*
 * On click, opens the activity prize panel and sends it this button's tier ID; -1 disables the
 * click.
 */
using UnityEngine;

public class ActivePrizeWindow_Open : MonoBehaviour {

	public int m_nProgress = -1;

	void OnClick () {
		if (-1 == m_nProgress) {
			return;
		}
		Base.GetInit ().GetWindow ("Panel-ActivePrizeWindow").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-ActivePrizeWindow").SendMessage ("Reset", m_nProgress, SendMessageOptions.DontRequireReceiver);
	}
}
