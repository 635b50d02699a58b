/*
 * Entry window for the attire beauty event. Reset fetches the theme once per instance, caches it
 * in GameData and reuses that cache on later calls. ToMark and Beauty_Join each hide this window,
 * give the shared girl model a new AvtData, set the 1v1 background and open the next panel. Close
 * returns to the match entry window.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class AttireBeautyWindow : MonoBehaviour
{
	public GameObject m_Label_Title;
	/// <summary>
	/// Set only after a successful reply, so a failed request is tried again on the next Reset.
	/// </summary>
	bool m_bGetData = false;
	void Reset()
	{
		if(!m_bGetData)
		{
			CSAskBeautyTheme cmd = new CSAskBeautyTheme();
			UnityHttpHelper.InStance().Post(cmd, 10000, delegate(JObject resp) {
				
				int nResult = (int)resp["result"];
				if(nResult == (int)EngineDefine.eStatusCode.SUCC)
				{
					var theme = (string)resp["theme"];
					// Stored in GameData, so the title can be redrawn later without another
					// request.
					GameData.m_strAttireBeautyTheme = theme;
					
					m_bGetData = true;
					m_Label_Title.GetComponent<UILabel>().text = GameData.m_strAttireBeautyTheme;
				}
				else
				{
					GameData.ShowNotice(nResult);
				}
			});
		}
		else
		{
			m_Label_Title.GetComponent<UILabel>().text = GameData.m_strAttireBeautyTheme;
		}
	}
	
	void ToMark()
	{
		Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(false);
		
		// Every outfit slot is 0, including eye, mouth and tattoo, and the girl is then hidden, so
		// the mark panel starts with no visible model.
		AvtData avt = new AvtData();
		avt.nHair_ID = 0;
		avt.nCoat_ID = 0;
		avt.nUpDress_ID = 0;
		avt.nDownDress_ID = 0;
		avt.nOnePieceDress_ID = 0;
		avt.nStocking_ID = 0;
		avt.nShoes_ID = 0;
		avt.nDeck_Head_ID = 0;
		avt.nDeck_Ear_ID = 0;
		avt.nDeck_Neck_ID = 0;
		avt.nDeck_Hand_ID = 0;
		avt.nDeck_Middle_ID = 0;
		avt.nDeck_Leg_ID = 0;
		avt.nDeck_Other_ID = 0;
		avt.nDeck_Bag_ID = 0;
		avt.nEye_ID = 0;
		avt.nMouth_ID = 0;
		avt.nTattoo_ID = 0;
		Base.GetInit().m_Girl.SetActive(true);
		Base.GetInit().m_Girl.SendMessage("Reset",avt,SendMessageOptions.DontRequireReceiver);
		Base.GetInit().m_Girl.SendMessage("Change_BG_1v1_Play",SendMessageOptions.DontRequireReceiver);
		Base.GetInit().m_Girl.SendMessage("HideGirl",SendMessageOptions.DontRequireReceiver);
		
		Base.GetInit().GetWindow("Panel-Attire-Mark").SetActive(true);
		// The mark panel resets itself after the model is prepared.
		Base.GetInit().GetWindow("Panel-Attire-Mark").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
	}
	
	void Beauty_Join()
	{
		EUI_Type ttype = EUI_Type.Beauty;
		if(ttype == EUI_Type.Beauty)
		{
			Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(false);
		}
		else if(ttype == EUI_Type.Display)
		{
			Base.GetInit().GetWindow("Panel-Attire-Display").SetActive(false);
		}
		// Opens the clothing panel in the Beauty mode held in ttype.
		Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(true);
		Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("Reset",ttype,SendMessageOptions.DontRequireReceiver);

		AvtData avt = new AvtData();
		avt.nHair_ID = 0;
		avt.nCoat_ID = 0;
		avt.nUpDress_ID = 0;
		avt.nDownDress_ID = 0;
		avt.nOnePieceDress_ID = 0;
		avt.nStocking_ID = 0;
		avt.nShoes_ID = 0;
		avt.nDeck_Head_ID = 0;
		avt.nDeck_Ear_ID = 0;
		avt.nDeck_Neck_ID = 0;
		avt.nDeck_Hand_ID = 0;
		avt.nDeck_Middle_ID = 0;
		avt.nDeck_Leg_ID = 0;
		avt.nDeck_Other_ID = 0;
		avt.nDeck_Bag_ID = 0;
		// Keeps the player's own eyes, mouth and adornment while every clothing slot is cleared,
		// then shows the girl for dressing.
		avt.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
		avt.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth;
		avt.nTattoo_ID = Singleton<PlayerHelper>.InStance().mAdorn;
		Base.GetInit().m_Girl.SetActive(true);
		Base.GetInit().m_Girl.SendMessage("Reset",avt,SendMessageOptions.DontRequireReceiver);
		Base.GetInit().m_Girl.SendMessage("Change_BG_1v1_Play",SendMessageOptions.DontRequireReceiver);
		Base.GetInit().m_Girl.SendMessage("ShowGirl",SendMessageOptions.DontRequireReceiver);
	}
	
	void Close()
	{
		Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(false);
		
		Base.GetInit().GetWindow("Panel-MatchEntryWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-MatchEntryWindow").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
	}
}
