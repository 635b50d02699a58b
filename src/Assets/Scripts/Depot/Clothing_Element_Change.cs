/*
 * One row of the change-clothing window: it shows name, level marker and new badge, checks every
 * frame whether its item is worn, and on click puts the item on or takes it off. The avatar part
 * is the item ID divided by 1000. The same part lookup drives both the worn marker and the choice
 * between removing and wearing. Icons load after a quarter-second delay, which HideChangeIcon
 * cancels before unloading the texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class Clothing_Element_Change : MonoBehaviour {

	public GameObject m_Index_Label;
	
	private AttireTle m_Data = new AttireTle();
	
	public GameObject m_IconObj;
	public GameObject m_Using;
	
	public GameObject m_New_Flag;
	
	public GameObject m_Label_Name;
	
	/// <summary>
	/// Entry i is shown only when nLv equals i+1, so a level of 0 or one beyond the list shows no
	/// marker.
	/// </summary>
	public List<GameObject> m_Lv_List = new List<GameObject>();
	
	UISprite newSpr;
	int Tempval = -1;
	
	void Start () {
		newSpr = m_New_Flag.GetComponent<UISprite>();
	}
	
	void Update()
	{
		// The worn state is checked every frame, so a change made elsewhere shows without a
		// rebind.
		RefreshUsingFlag();
		if(m_New_Flag.activeSelf&&(bool)newSpr)
		{
			newSpr.alpha += Time.deltaTime*Tempval;
			
			if(newSpr.alpha<=0)
			{
				Tempval = 1;
			}
			
			if(newSpr.alpha>=1)
			{
				Tempval = -1;
			}
		}
	}
	
	void ShowChangeIcon()
	{
		Invoke ("LateShowIcon", 0.25f);
	}
	
	void LateShowIcon()
	{
		DownloadManager.GetInit().LoadTexture(m_Data.nItemID, (pic) => {
			m_IconObj.GetComponent<UITexture>().mainTexture = pic;
		});
	}
	
	void HideChangeIcon()
	{
		CancelInvoke ("LateShowIcon");
		
		DownloadManager.GetInit().UnLoadTexture (m_Data.nItemID);
		m_IconObj.GetComponent<UITexture>().mainTexture = null;
	}
	
	void SetClothingData(AttireTle data)
	{
		m_Data = data;
		
		for (int i = 0; i <m_Lv_List.Count; i++)
        {
            if (i+1 == m_Data.nLv)
            {
                m_Lv_List[i].SetActive(true);
            }
            else
            {
                m_Lv_List[i].SetActive(false);
            }
        }
		
		
		AttireInst info = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(m_Data.nItemID);
		// The badge needs both the active flag and the new flag.
		if (info.nActiveFlag == 1 && info.nNewFlag == 1)
		{
			m_New_Flag.SetActive (true);
		}else
		{
			m_New_Flag.SetActive (false);
		}
		
		// The name comes from the item table by ID; a missing entry shows empty text.
		AttireTle tle = Singleton<AttireTleHelper>.InStance().FindAttireTle(m_Data.nItemID);
		if (tle == null)
		{
			m_Label_Name.GetComponent<UILabel>().text = string.Empty;
		}else
		{
			m_Label_Name.GetComponent<UILabel>().text = tle.strName;
		}
		
        
	}

	void RefreshUsingFlag()
	{
		// E.g. item 3012 gives part value 3; integer division drops the remainder.
		AttireTle.EAvtPart part = (AttireTle.EAvtPart)(m_Data.nItemID/1000);
		int nUseingID = GameData.GetAvtInfo(part);
		if (nUseingID == m_Data.nItemID)
		{
			m_Using.SetActive (true);
		}else {
			m_Using.SetActive (false);
		}
	}
	
	/// <summary>
	/// Ignored while the detail UI is open. The target is the main girl, or the theme background
	/// panel while the theme UI is active. Clicking the worn item sends DebusClothing, and any
	/// other item sends ChangeClothing.
	/// </summary>
	void SelectOne()
	{
		if(Base.GetInit().GetWindow("Panel-ChangeClothing").GetComponent<ChangeClothing>().m_Detail_UI.activeSelf)
		{
			return;
		}
		
		GameObject girl = Base.GetInit().m_Girl;
		if (Base.GetInit().GetWindow("Panel-Theme-UI").activeSelf)
		{
			girl = Base.GetInit().GetWindow("Panel-Theme-BG");
		}

		AttireTle.EAvtPart part = (AttireTle.EAvtPart)(m_Data.nItemID/1000);
		int nUseingID = GameData.GetAvtInfo(part);
		if (nUseingID == m_Data.nItemID)
		{
			girl.SendMessage("DebusClothing",m_Data.nItemID,SendMessageOptions.DontRequireReceiver);
		}else
		{
			girl.SendMessage("ChangeClothing",m_Data.nItemID,SendMessageOptions.DontRequireReceiver);
		}

		AttireInst info = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(m_Data.nItemID);
		// Only active items have their new flag cleared; the window then refreshes its new-item
		// marks.
		if (info.nActiveFlag == 1)
		{
			Singleton<AttrireDepotHelper>.InStance().ClearAttireNewFlag(m_Data.nItemID);
			m_New_Flag.SetActive (false);
			Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("RefreshCurPartNewItem",SendMessageOptions.DontRequireReceiver);
		}
		
		// Both cover panels are advanced on every selection.
		Base.GetInit().GetWindow("Panel-Cover-ChangeAttire").SendMessage("Cover_Next",SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetWindow("Panel-Cover-Mission-2").SendMessage("Cover_Next",SendMessageOptions.DontRequireReceiver);
	}
	
	void PressOne()
	{
		Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("PressOne",m_Data.nItemID,SendMessageOptions.DontRequireReceiver);
	}
	
	void SetIndex(int nIndex)
	{
		m_Index_Label.GetComponent<UILabel>().text = string.Format("{0}", nIndex);
	}
}
