/*
 * Shows one gift item. SetData first clears the name, every level marker, both icon textures and
 * all five icons. It then shows one icon and a label chosen by the item type. Attire and materials
 * use GetHLex as their table ID and GetLLex as the count, shown as name*count. Money, gems and
 * power show localized text followed by the GetHLex amount.
 */
using UnityEngine;
using System.Collections.Generic;

public class SweetDay_Present_Element : MonoBehaviour {

	public GameObject m_Icon_Attire;
	public GameObject m_Icon_Material;
	public GameObject m_Icon_Power;
	public GameObject m_Icon_Money;
	public GameObject m_Icon_Gem;
	public GameObject m_Label_Name;

	public List<GameObject> m_Lv_List = new List<GameObject>();

	private ItemDesc m_Data = new ItemDesc();

	void Start () {
	
	}

	void Update () {
	
	}

	void SetData(ItemDesc item) {

		m_Data = item;
		m_Label_Name.GetComponent<UILabel> ().text = string.Empty;

		for (int m = 0; m < m_Lv_List.Count; m++) {
			m_Lv_List[m].SetActive(false);
		}
		// Clearing the textures means a reused element shows no old icon before a new texture
		// loads.
		m_Icon_Attire.GetComponent<UITexture> ().mainTexture = null;
		m_Icon_Attire.SetActive (false);
		m_Icon_Material.GetComponent<UITexture> ().mainTexture = null;
		m_Icon_Material.SetActive (false);
		m_Icon_Power.SetActive (false);
		m_Icon_Money.SetActive (false);
		m_Icon_Gem.SetActive (false);

		// An unrecognised type leaves every icon hidden and the name empty.
		switch ((EGameItemType)(m_Data.type)) {
		case EGameItemType.EITEM_TYPE_MONEY:
			m_Icon_Money.SetActive(true);
			m_Label_Name.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50276);
			m_Label_Name.GetComponent<UILabel>().text += string.Format("{0}", m_Data.GetHLex());
			break;
		case EGameItemType.EITEM_TYPE_GEM:
			m_Icon_Gem.SetActive(true);
			m_Label_Name.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50277);
			m_Label_Name.GetComponent<UILabel>().text += string.Format("{0}", m_Data.GetHLex());
			break;
		case EGameItemType.EITEM_TYPE_MATERIAL:
		{
			MaterialTle meterial = MaterialTleHelper.InStance().FindMaterialTle(m_Data.GetHLex());
			// With no table entry the label stays empty and no icon is shown or loaded.
			if(meterial != null)
			{
				m_Label_Name.GetComponent<UILabel>().text = string.Format("{0}*{1}", meterial.strName, m_Data.GetLLex());
				m_Icon_Material.SetActive(true);
				// The material icon loads by the table's nID, while the attire icon loads by the
				// table's nItemID.
				DownloadManager.GetInit().LoadTexture(meterial.nID, (UnityEngine.Texture pic)=>{
					m_Icon_Material.GetComponent<UITexture>().mainTexture = pic;
				});
			}
		}
			break;

		case EGameItemType.EITEM_TYPE_ATTIRE:
		{
			AttireTle attire = AttireTleHelper.InStance().FindAttireTle(m_Data.GetHLex());
			if(attire != null)
			{
				m_Label_Name.GetComponent<UILabel>().text = string.Format("{0}*{1}", attire.strName, m_Data.GetLLex());
				for (int k = 0; k < m_Lv_List.Count; k++)
				{
					// Markers are 1-based, so level 2 lights m_Lv_List[1].
					if ((k + 1) == attire.nLv)
					{
						m_Lv_List[k].SetActive(true);
					}
					else
					{
						m_Lv_List[k].SetActive(false);
					}
				}
				m_Icon_Attire.SetActive(true);
				DownloadManager.GetInit().LoadTexture(attire.nItemID, (UnityEngine.Texture pic)=>{
					m_Icon_Attire.GetComponent<UITexture>().mainTexture = pic;
				});
			}
		}
			break;
		case EGameItemType.EITEM_TYPE_POWER:
			m_Icon_Power.SetActive(true);
			m_Label_Name.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50278);
			m_Label_Name.GetComponent<UILabel>().text += string.Format("{0}", m_Data.GetHLex());
			break;
		}
	}

}
