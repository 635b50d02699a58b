/*
 * A click activates the window that Base finds by the name stored in m_strWindow.
 */
using UnityEngine;

// 地图上的活动入口按钮: 打开该活动的窗口
public class ActivityWindow_Open : MonoBehaviour {

	public string m_strWindow;

	void OnClick () {
		Base.GetInit ().GetWindow (m_strWindow).SetActive (true);
	}
}
