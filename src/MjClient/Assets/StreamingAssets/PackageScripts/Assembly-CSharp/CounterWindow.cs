/*
 * Holds up to six items taken from the player's depot for offline sale. Add moves a capped amount
 * of one item into a slot, ScaleEnd puts every slot's items back, and Confirm copies the slots
 * into the shop helper, clears them, hides the window and sends the sale request. RefreshElement
 * pushes slot contents to the element views on enable and after changes.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class CounterWindow : MonoBehaviour {
	
	public 				GameObject							m_Label_Title;
	public 				GameObject							m_Label_Confirm;
	public 				GameObject							m_Label_Cancel;
	
	public 				List<GameObject>					m_ElementList				= new List<GameObject>();
	
	public struct AddItem {
		public int 			nIndex;
		public int 			nAttireID;
	};
	

	/// <summary>
	/// Slot item IDs and counts, indexed alike; an ID of 0 marks an empty slot.
	/// </summary>
	private 			int[]								m_ItemID					= new int[6];
	private 			int[]								m_ItemNum					= new int[6];
	private 			GameObject 							m_GameData;
	
	void Start () {
		m_Label_Title.GetComponent<UILabel>().text	      = Singleton<LanguageHelper>.InStance().FindLanguage(50468);
		m_Label_Confirm.GetComponent<UILabel>().text	  = Singleton<LanguageHelper>.InStance().FindLanguage(50469);
		m_Label_Cancel.GetComponent<UILabel>().text	      = Singleton<LanguageHelper>.InStance().FindLanguage(50470);
		if(null == m_GameData){
			m_GameData = GameObject.FindWithTag("GameData");
		}
	}
	
	void OnEnable(){
		RefreshElement();
	}

	void RefreshElement(){
		// m_ElementList must hold no more than six views, since each index reads the six-entry
		// slot arrays.
		for(int i=0;i<m_ElementList.Count;i++){
			ItemDesc element					= new ItemDesc();
			element.type						= 8;
			element.FillParam(m_ItemID[i],m_ItemNum[i]);
			m_ElementList[i].SendMessage("SetData",element, SendMessageOptions.DontRequireReceiver);	
		}
	}
	
	void Confirm () {
		for(int i=0;i<m_ItemID.Length;i++){
			if(m_ItemID[i] > 0){
				Singleton<PlayerHelper>.InStance().AddClothToDepot(m_ItemID[i],m_ItemNum[i]);
			}
		}
		
		// Both loops run over all six slots, so the shop helper's arrays need at least six
		// entries.
		for(int i=0;i<m_ItemID.Length;i++){
			Singleton<ShopHelper>.InStance().mOffLineSaleItemID[i]		= m_ItemID[i];
			Singleton<ShopHelper>.InStance().mOffLineSaleItemNum[i]		= m_ItemNum[i];
			
			m_ItemID[i]													= 0;
			m_ItemNum[i]												= 0;
		}
		
		gameObject.SetActive(false);
	
		
		Singleton<ShopHelper>.InStance().OnAskOfflineSaleItem(delegate(JObject resp){
			int nResult				= (int)resp["result"];
			
			// Result 2 is the branch treated as success; other codes are shown as notices.
			if(nResult == 2){
				Base.GetInit().GetWindow("Panel-AinShop").SendMessage("SetItem",SendMessageOptions.DontRequireReceiver);
			}else {
				GameData.ShowNotice(nResult);
			}
		});
	}
	
	void ScaleEnd(){
		for(int i=0;i<m_ItemID.Length;i++){
			if(m_ItemID[i] > 0){
				Singleton<PlayerHelper>.InStance().AddClothToDepot(m_ItemID[i],m_ItemNum[i]);
				m_ItemID[i]													= 0;
				m_ItemNum[i]												= 0;
			}
		}
		RefreshElement();
	}
	
	void Add(AddItem add_Info){
		AttireInst attireInst		= Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(add_Info.nAttireID);
		if (attireInst == null)
			return;
		
		// nIndex must be 0 to 5; a slot already in use returns its items to the depot before being
		// replaced.
		if(m_ItemID[add_Info.nIndex] > 0){
			Singleton<PlayerHelper>.InStance().AddClothToDepot(m_ItemID[add_Info.nIndex],m_ItemNum[add_Info.nIndex]);
		}
		
		// All but one of the owned count moves, capped at 20; e.g. 30 owned moves 20, and 5 owned
		// moves 4.
		int num			= attireInst.nNum - 1;
		
		if(num > 20){
			num = 20;
		}
		
		Singleton<PlayerHelper>.InStance().AddClothToDepot(add_Info.nAttireID,-num);
		
		m_ItemID[add_Info.nIndex]	= add_Info.nAttireID;
		m_ItemNum[add_Info.nIndex]	= num;
		
		RefreshElement();
	}
}
