/*
 * Opens a ranking window for the contest type in m_eType. For Beauty or Display it first hides the
 * matching attire panel. It then prepares Base's girl object and activates m_strWindow, which
 * defaults to the day window and can name another ranking window such as the weekly one.
 */
using UnityEngine;

public class DayTaxis_Open : MonoBehaviour 
{
	/// <summary>
	/// Passed to the opened window's Reset, and used to choose which attire panel to hide.
	/// </summary>
	public EUI_Type m_eType;
	// 当日或上周排行 (Panel-WeekTaxisWindow)
	public string m_strWindow = "Panel-DayTaxisWindow";
	
	void OnClick()
	{
		GameObject objUI = GameObject.FindWithTag("UI");
		
		// 隐藏比赛专用UI
		if (m_eType == EUI_Type.Beauty)
		{
			Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(false);
		}
		else
		if (m_eType == EUI_Type.Display)
		{
			Base.GetInit().GetWindow("Panel-Attire-Display").SetActive(false);
		}
		
		// The girl is reset with an avatar whose part IDs are all 0, switched to the 1v1
		// background and then hidden, all before the ranking window opens.
		AvtData avtdata = new AvtData();
		avtdata.nHair_ID = 0;
		avtdata.nCoat_ID = 0;
		avtdata.nUpDress_ID = 0;
		avtdata.nDownDress_ID = 0;
		avtdata.nOnePieceDress_ID = 0;
		avtdata.nStocking_ID = 0;
		avtdata.nShoes_ID = 0;
		avtdata.nDeck_Head_ID = 0;
		avtdata.nDeck_Ear_ID = 0;
		avtdata.nDeck_Neck_ID = 0;
		avtdata.nDeck_Hand_ID = 0;
		avtdata.nDeck_Middle_ID = 0;
		avtdata.nDeck_Leg_ID = 0;
		avtdata.nDeck_Other_ID = 0;
		avtdata.nDeck_Bag_ID = 0;
		avtdata.nEye_ID = 0;
		avtdata.nMouth_ID = 0;
		avtdata.nTattoo_ID = 0;
		
		objUI.GetComponent<Base>().m_Girl.SetActive(true);
		objUI.GetComponent<Base>().m_Girl.SendMessage("Reset", avtdata, SendMessageOptions.DontRequireReceiver);
		objUI.GetComponent<Base>().m_Girl.SendMessage("Change_BG_1v1_Play", SendMessageOptions.DontRequireReceiver);
		objUI.GetComponent<Base>().m_Girl.SendMessage("HideGirl", SendMessageOptions.DontRequireReceiver);
		
		// The window is activated before it is sent Reset with m_eType.
		Base.GetInit().GetWindow(m_strWindow).SetActive(true);
		Base.GetInit().GetWindow(m_strWindow).SendMessage("Reset",m_eType,SendMessageOptions.DontRequireReceiver);
		
	}
}
