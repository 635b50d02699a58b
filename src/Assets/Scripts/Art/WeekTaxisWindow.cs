/*
 * Shows last week's beauty or display ranking. Reset records the type, clears the view, and posts
 * the matching ranking request. When the reply has result 2, the parsed list is sent by
 * SendMessage "SetData" to the Panel-WeekTaxisWindow window, which fills the menu and shows the
 * first entry on Base's girl and in the detail panel. Close reopens the attire window that matches
 * the stored type and hides this one. All of these methods are reached through SendMessage by
 * name.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class WeekTaxisWindow : MonoBehaviour {

	public class TaxisData {
		public string										strUid				= string.Empty;
		public string										strName				= string.Empty;
		public AvtData										avtData;
		public int											nScore;
	}

	private 			EUI_Type 							m_eType;
	
	public 				GameObject							m_UserName_Label;
	public 				GameObject							m_Menu_BG;
	public 				GameObject							m_Detail_BG;
	
	/// <summary>
	/// Starts empty and is replaced as a whole by SetData, so it always holds the list last shown.
	/// </summary>
	private List<TaxisData>									m_Data				= new List<TaxisData>();
	
	//上周选美排行
	private void WeekTaxis_Beauty(){
		CSAskLastWeenkRanking sPacket				= new CSAskLastWeenkRanking();
		
		UnityHttpHelper.InStance().Post(sPacket, 10000, delegate(JObject respctx){
			// Only result 2 delivers the ranking; any other code is handed to GameData.ShowNotice,
			// and the view stays empty.
			int nResult				= (int)respctx["result"];

			if(nResult == 2){
				Base.GetInit().GetWindow("Panel-WeekTaxisWindow").SendMessage("SetData",ToTaxisData(respctx["ranking"]), SendMessageOptions.DontRequireReceiver);
			}else {
				GameData.ShowNotice(nResult);
			}
		});
	}
	
	//上周炫装排行
	private void WeekTaxis_Flashing(){
		CSAskLastFlashingRanking sPacket			= new CSAskLastFlashingRanking();
		
		UnityHttpHelper.InStance().Post(sPacket, 10000, delegate(JObject respctx){
			int nResult				= (int)respctx["result"];
			
			if(nResult == 2){
				Base.GetInit().GetWindow("Panel-WeekTaxisWindow").SendMessage("SetData",ToTaxisData(respctx["ranking"]), SendMessageOptions.DontRequireReceiver);
			}else {
				GameData.ShowNotice(nResult);
			}
		});
	}
	
	/// <summary>
	/// Keeps the server's order, so index 0 is the entry that SetData shows first; a missing key or
	/// an element that is not an array throws.
	/// </summary>
	private List<TaxisData> ToTaxisData(JToken token){
		List<TaxisData> data								= new List<TaxisData>();
		JArray ranking										= JArray.Parse(token.ToString());
		
		for(int i=0;i<ranking.Count;i++){
			TaxisData element								= new TaxisData();
			element.strUid									= (string)ranking[i]["uid"];
			element.strName									= (string)ranking[i]["name"];
			// The avatar arrives as text and is turned into AvtData here, so the girl can be
			// dressed from the first entry.
			element.avtData									= GameData.String_To_AvtData((string)ranking[i]["avt"]);
			element.nScore									= (int)ranking[i]["score"];
			data.Add(element);
		}
		return data;
	}
	
	void Reset(EUI_Type eType){
		// Stored so that Close later knows which attire window to reopen.
		m_eType				= eType;
		
		m_Data.Clear();
		m_Menu_BG.SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
		m_Menu_BG.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		m_UserName_Label.GetComponent<UILabel>().text	= string.Empty;
		if(m_eType == EUI_Type.Beauty){
			WeekTaxis_Beauty();
		}else if(m_eType == EUI_Type.Display){
			WeekTaxis_Flashing();
		}
	
		// Pushes the just-cleared list at once, so the menu shows nothing until the reply arrives
		// and SetData runs again.
		SetData(m_Data);
	}
	
	void SetData(List<TaxisData> data){
		m_Data				= data;
		m_Menu_BG.SendMessage("SetData",m_Data, SendMessageOptions.DontRequireReceiver);
		// With an empty list, only the menu is updated, and the girl, the detail panel and the
		// name keep whatever they showed before.
		if(m_Data.Count > 0){
			Base.GetInit().m_Girl.SendMessage("HideAll",SendMessageOptions.DontRequireReceiver);
			Base.GetInit().m_Girl.SendMessage("Reset",m_Data[0].avtData,SendMessageOptions.DontRequireReceiver);
			Base.GetInit().m_Girl.SendMessage("ShowGirl",SendMessageOptions.DontRequireReceiver);
			m_Detail_BG.SendMessage("SetAttire",m_Data[0], SendMessageOptions.DontRequireReceiver);
			m_UserName_Label.GetComponent<UILabel>().text	= m_Data[0].strName;
		}
	}
	
	void SetUserName(string strName){
		m_UserName_Label.GetComponent<UILabel>().text	= strName;
	}

	void Close () {
		// For any type other than Beauty or Display, no window is reopened and this one is only
		// hidden.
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
