/*
 * Sends m_nType, set per button, as the argument of the Beauty-UI panel's Reset.
 */
using UnityEngine;

public class SetBeautyType : MonoBehaviour {
	public int m_nType = 0;

	void OnClick()
	{
		Base.GetInit ().GetWindow ("Panel-Beauty-UI").SendMessage ("Reset", m_nType, SendMessageOptions.DontRequireReceiver);
	}

}
