/*
 * On click, asks the shop panel to show the info background for m_nIndex.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class AinShop_InfoBG_Switch : MonoBehaviour 
{
	public int m_nIndex;
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-AinShop").SendMessage("ShowInfoBG",m_nIndex,SendMessageOptions.DontRequireReceiver);
	}
}
