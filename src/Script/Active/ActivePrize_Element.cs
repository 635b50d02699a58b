/*
 * Renders one prize entry: SetData hides every icon, then shows the icon for the item type and
 * writes the amount with a localized suffix.
 */
using UnityEngine;

public class ActivePrize_Element : MonoBehaviour {

	public GameObject m_Icon_Gold;
	public GameObject m_Icon_Gem;
	public GameObject m_Icon_Power;
	public GameObject m_Icon_Material;
	public GameObject m_Label_Text;

	void SetData (ItemDesc item) {

		m_Icon_Gold.SetActive (false);
		m_Icon_Gem.SetActive (false);
		m_Icon_Material.SetActive (false);
		m_Icon_Power.SetActive (false);
		m_Label_Text.GetComponent<UILabel>().text = string.Empty;

		string strText = string.Empty;
		// GetHLex gives the amount for money, gem and power items but the material ID for
		// materials, whose count comes from GetLLex instead.
		switch((EGameItemType)item.type)  {
		case EGameItemType.EITEM_TYPE_MONEY:
			strText += string.Format("{0}", item.GetHLex());
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50030);
			m_Icon_Gold.SetActive(true);
			break;
		case EGameItemType.EITEM_TYPE_GEM:
			strText += string.Format("{0}", item.GetHLex());
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50031);
			m_Icon_Gem.SetActive(true);
			break;
		case EGameItemType.EITEM_TYPE_MATERIAL:
			MaterialTle mate = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(item.GetHLex());
			// If the material is not in the table, the label stays empty, but the icon is still
			// shown and its texture still requested.
			if(null != mate) {
				strText += string.Format("{0} {1}", mate.strName, item.GetLLex());
				strText += Singleton<LanguageHelper>.InStance().FindLanguage(50032);
			}
			m_Icon_Material.SetActive(true);
			DownloadManager.GetInit().LoadTexture(item.GetHLex(), delegate(Texture pic) {
				m_Icon_Material.GetComponent<UITexture>().mainTexture = pic;
			});
			break;
		case EGameItemType.EITEM_TYPE_POWER:
			strText += string.Format("{0}", item.GetHLex());
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50033);
			m_Icon_Power.SetActive(true);
			break;
		// Unknown types leave every icon hidden and the label empty.
		default:
			break;
		}
		m_Label_Text.GetComponent<UILabel>().text = strText;

	}
}
