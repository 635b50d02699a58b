/*
 * Shows a daily ranking of type Beauty or Display. Reset clears the list, resets the menu and
 * posts the matching ranking request; a successful reply's parsed entries are sent as SetData to
 * the day ranking panel. SetData hands the list to the menu background and dresses the girl model
 * as the first entry, showing that player's name. Close reopens the attire panel for the same type
 * and hides this window.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class DayTaxisWindow : MonoBehaviour {

	public 				GameObject							m_Title_Label;
	/// <summary>
	/// Set by Reset and read by Close to choose which attire panel to reopen.
	/// </summary>
	private 			EUI_Type 							m_eType;
	
	public 				GameObject							m_UserName_Label;
	public 				GameObject							m_Menu_BG;
	
	private List<WeekTaxisWindow.TaxisData>					m_Data				= new List<WeekTaxisWindow.TaxisData>();
	
	void Start () {
		m_Title_Label.GetComponent<UILabel>().text	= Singleton<LanguageHelper>.InStance().FindLanguage(50471);;
	}
	
	private void DayTaxis_Beauty(){
		CSAskBeautyTodayRanking sPacket				= new CSAskBeautyTodayRanking();
		
		// The ranking list reaches SetData only from this callback, once the reply arrives.
		UnityHttpHelper.InStance().Post(sPacket, 10000, delegate(JObject respctx){
			int nResult				= (int)respctx["result"];

			if(nResult == 2){
				List<WeekTaxisWindow.TaxisData> data				= new List<WeekTaxisWindow.TaxisData>();
				// The ranking field is parsed again from its text as an array; each entry needs
				// uid, name, avt and score, and avt is turned into avatar data.
				JArray ranking										= JArray.Parse(respctx["ranking"].ToString());
				
				for(int i=0;i<ranking.Count;i++){
					WeekTaxisWindow.TaxisData element				= new WeekTaxisWindow.TaxisData();
					element.strUid									= (string)ranking[i]["uid"];
					element.strName									= (string)ranking[i]["name"];
					element.avtData									= GameData.String_To_AvtData((string)ranking[i]["avt"]);
					element.nScore									= (int)ranking[i]["score"];
					data.Add(element);
				}
				
				Base.GetInit().GetWindow("Panel-DayTaxisWindow").SendMessage("SetData",data, SendMessageOptions.DontRequireReceiver);
			}else {
				GameData.ShowNotice(nResult);
			}
		});
	}
	
	private void DayTaxis_Flashing(){
		CSAskFlashingRanking sPacket				= new CSAskFlashingRanking();
		// Unlike the beauty request, this one carries the player's UID.
		sPacket.uid									= Singleton<PlayerHelper>.InStance().mUID;
		
		UnityHttpHelper.InStance().Post(sPacket, 10000, delegate(JObject respctx){
			int nResult				= (int)respctx["result"];
			
			int nRanking			= (int)respctx["ranking"];
			
			if(nResult == 2){
				List<WeekTaxisWindow.TaxisData> data				= new List<WeekTaxisWindow.TaxisData>();
				// Entries are read from the flashingranking array in the same shape as the beauty
				// ranking.
				JArray flashingranking								= JArray.Parse(respctx["flashingranking"].ToString());
				
				for(int i=0;i<flashingranking.Count;i++){
					WeekTaxisWindow.TaxisData element				= new WeekTaxisWindow.TaxisData();
					element.strUid									= (string)flashingranking[i]["uid"];
					element.strName									= (string)flashingranking[i]["name"];
					element.avtData									= GameData.String_To_AvtData((string)flashingranking[i]["avt"]);
					element.nScore									= (int)flashingranking[i]["score"];
					data.Add(element);
				}
				
				Base.GetInit().GetWindow("Panel-DayTaxisWindow").SendMessage("SetData",data, SendMessageOptions.DontRequireReceiver);
			}else {
				GameData.ShowNotice(nResult);
			}
		});
	}
	
	void Reset(EUI_Type eType){
		m_eType				= eType;
		
		m_Data.Clear();
		m_Menu_BG.SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
		m_Menu_BG.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		m_UserName_Label.GetComponent<UILabel>().text	= string.Empty;
		if(m_eType == EUI_Type.Beauty){
			DayTaxis_Beauty();
		}else if(m_eType == EUI_Type.Display){
			DayTaxis_Flashing();
		}
	
		// Shows the cleared list at once, so the menu and name stay empty until a reply replaces
		// them; types other than Beauty and Display send no request.
		SetData(m_Data);
	}
	
	void SetData(List<WeekTaxisWindow.TaxisData> data){
		// The list is kept by reference, so a later Reset clears this same list.
		m_Data				= data;
		m_Menu_BG.SendMessage("SetData",m_Data, SendMessageOptions.DontRequireReceiver);
		// An empty list leaves the girl model unchanged.
		if(m_Data.Count > 0){
			Base.GetInit().m_Girl.SendMessage("HideAll",SendMessageOptions.DontRequireReceiver);
			Base.GetInit().m_Girl.SendMessage("Reset",m_Data[0].avtData,SendMessageOptions.DontRequireReceiver);
			Base.GetInit().m_Girl.SendMessage("ShowGirl",SendMessageOptions.DontRequireReceiver);
			m_UserName_Label.GetComponent<UILabel>().text	= m_Data[0].strName;
		}
	}
	
	void SetUserName(string strName){
		m_UserName_Label.GetComponent<UILabel>().text	= strName;
	}

	void Close () {
		// Any type but Beauty or Display reopens no panel but still hides this window.
		switch(m_eType){
			case EUI_Type.Beauty:{
				Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(true);
				Base.GetInit().GetWindow("Panel-Attire-Beauty").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
			}break;
			case EUI_Type.Display:{
				Base.GetInit().GetWindow("Panel-Attire-Display").SetActive(true);
				Base.GetInit().GetWindow("Panel-Attire-Display").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
			}break;
			default:break;
		}
		gameObject.SetActive(false);
	}
}
