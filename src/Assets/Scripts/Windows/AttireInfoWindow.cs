/*
 * Info popup for one shop item. Reset(nID) looks up the item's template and hides the window if
 * there is none; otherwise it fills in the icon, name, description with an activity value, an
 * ownership note and a level marker. Close plays the end animation and deletes the window half a
 * second later.
 */
using UnityEngine;

public class AttireInfoWindow : MonoBehaviour 
{
	public GameObject m_Scale_Obj;
	public GameObject m_Label_Title;
	public GameObject m_IconObj;
	public GameObject m_NameLabel;
	public GameObject m_InfoLabel;
	public System.Collections.Generic.List<GameObject> m_Lv_List = new System.Collections.Generic.List<GameObject>();
	AttireTle m_Data = new  AttireTle();
	
	void Start()
	{
		m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage((int)enumLanguageAin.AinShopAttireInfoTitle);
	}
	
	public void Reset(int nID)
	{
		// Replaces the stored template; a null lookup hides the window before anything is drawn.
		m_Data = Singleton<AttireTleHelper>.InStance().FindAttireTle(nID);
		if(m_Data == null)
		{
			gameObject.SetActive(false);
			return;
		}
		AttireInst attire = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(m_Data.nItemID);
		
		//ICON
		DownloadManager.GetInit().LoadTexture(nID,delegate(Texture pic) {
			m_IconObj.GetComponent<UITexture>().mainTexture = pic;
		});
		
		//NAME
		m_NameLabel.GetComponent<UILabel>().text = m_Data.strName;
		
		string strInfo = m_Data.strDesc;
		
		strInfo += "\n";
		strInfo += Singleton<LanguageHelper>.InStance().FindLanguage((int)enumLanguageAin.ShopTle_ActiveLabel);
		strInfo += string.Format("{0}",m_Data.nMissionAcitve);
		strInfo += Singleton<LanguageHelper>.InStance().FindLanguage((int)enumLanguageAin.ShopTle_ActiveLabel1);
		strInfo += "\n";
		
		// The ownership note is added only when the depot has a record for the item; with no
		// record, neither note appears.
		if(attire != null)
		{
			if(attire.nNum > 0)
			{
				strInfo += "（当前已拥有）";			
			}
			else
			{
				strInfo += "（当前未拥有）";						
			}
		}
		
		//INFO
		m_InfoLabel.GetComponent<UILabel>().text = strInfo;
		
		//LV
		for(int i = 0; i < m_Lv_List.Count; ++i)
		{
			// Level markers are 1-based: nLv 3 shows only m_Lv_List[2], and a level outside the
			// list shows none.
			if(i+1 == m_Data.nLv)
			{
				m_Lv_List[i].SetActive(true);
			}
			else
			{
				m_Lv_List[i].SetActive(false);
			}
		}
	}
	
	void Close()
	{
		m_Scale_Obj.GetComponent<Animator>().Play("end");
		// The 0.5 s delay lets the end animation play before the window is deleted.
		Invoke("ToDelete",0.5f);
	}
	
	void ToDelete()
	{
		Base.GetInit().DeleteWindow("Panel-AttireInfo");
	}
}
