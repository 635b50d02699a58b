/*
 * On click, sends Open with 0 up the parent hierarchy; no receiver is required.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
public class InviteCodeWindow_Close : MonoBehaviour {
	void OnClick()
	{
		SendMessageUpwards("Open", 0, SendMessageOptions.DontRequireReceiver);
	}
}
