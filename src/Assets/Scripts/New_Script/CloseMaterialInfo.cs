/*
 * On click, sends ScaleEnd to Panel-MaterialInfo rather than deactivating it.
 */
using UnityEngine;

public class CloseMaterialInfo : MonoBehaviour 
{
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-MaterialInfo").SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);
	}
}
