/*
 * A part tab: a click sends its configured part to the clothing list's Reset, which reloads the
 * list for that part.
 */
using UnityEngine;

public class ClothingListSwitch : MonoBehaviour {
	// Use this for initialization
	public AttireTle.EAvtPart m_Part;
	void Start () {
	
	}
	
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-ClothingList").SendMessage("Reset",m_Part,SendMessageOptions.DontRequireReceiver);
	}
}
