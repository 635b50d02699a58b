/*
 * Wires the back button to send OpenWindow with 0 up the parent hierarchy.
 */
using UnityEngine;

public class LeiJiEvent : MonoBehaviour
{
	public UIButton backBtn;

	// Use this for initialization
	void Start()
	{
		backBtn.SetClickEvent(BackEvent, 0);
	}

	//返回按钮回调
	void BackEvent(object obj)
	{
		SendMessageUpwards("OpenWindow", 0, SendMessageOptions.DontRequireReceiver);
	}
}
