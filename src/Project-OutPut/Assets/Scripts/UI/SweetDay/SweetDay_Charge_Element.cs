/*
 * Shows one reward tier in the charge list. SetData builds a title from the tier's pay threshold
 * and a comma-separated description of its gifts, while LookOver opens the present window with the
 * same tier data.
 */
using UnityEngine;

public class SweetDay_Charge_Element : MonoBehaviour {
	public GameObject m_Label_Name;
	public GameObject m_Label_Info;
	public GameObject m_Label_LookOver;

	private ValentinePayGift m_Data = new ValentinePayGift();


	void Start () {
		m_Label_LookOver.GetComponent<UILabel> ().text = LanguageHelper.InStance ().FindLanguage (50264);
	}
	
	void Update () {
	
	}

	void SetData(ValentinePayGift data) {

		m_Data = data;
		m_Label_Name.GetComponent<UILabel> ().text = LanguageHelper.InStance ().FindLanguage (50265);
		// pay is divided by 100 for display, like the cash label in the charge tab.
		m_Label_Name.GetComponent<UILabel> ().text += string.Format("{0}", m_Data.pay / 100);
		m_Label_Name.GetComponent<UILabel> ().text += LanguageHelper.InStance ().FindLanguage (50266);

		string strInfo = string.Empty;
		for (int index = 0; index < m_Data.gift.Count;index++) {
			// GetHLex gives the table ID for attire and materials and the amount for gems, money
			// and power; GetLLex gives the count for attire and materials.
			switch ((EGameItemType)(m_Data.gift[index].type)) {
			case EGameItemType.EITEM_TYPE_ATTIRE:
				AttireTle attire = AttireTleHelper.InStance().FindAttireTle(m_Data.gift[index].GetHLex());
				if(attire != null)
				{
					strInfo += string.Format("{0}{1}{2}", attire.strName, m_Data.gift[index].GetLLex(), LanguageHelper.InStance().FindLanguage(50267));
				}
				break;
			case EGameItemType.EITEM_TYPE_GEM:
				strInfo += string.Format("{0}{1}", m_Data.gift[index].GetHLex(), LanguageHelper.InStance().FindLanguage(50268));
				break;
			case EGameItemType.EITEM_TYPE_MATERIAL:
				MaterialTle meterial = MaterialTleHelper.InStance().FindMaterialTle(m_Data.gift[index].GetHLex());
				if(meterial != null)
				{
					strInfo += string.Format("{0}{1}{2}", meterial.strName, m_Data.gift[index].GetLLex(), LanguageHelper.InStance().FindLanguage(50269));
				}
				break;
			case EGameItemType.EITEM_TYPE_MONEY:
				strInfo += string.Format("{0}{1}", m_Data.gift[index].GetHLex(), LanguageHelper.InStance().FindLanguage(50270));
				break;
			case EGameItemType.EITEM_TYPE_POWER:
				strInfo += string.Format("{0}{1}", m_Data.gift[index].GetHLex(), LanguageHelper.InStance().FindLanguage(50271));
				break;
			}

			// Every entry except the last gets a comma, so three gifts give a,b,c. An entry that
			// adds no text (unknown type or missing table row) still gets its comma, leaving an
			// empty slot between commas.
			if (index < m_Data.gift.Count - 1)
				strInfo += ",";
		}

		m_Label_Info.GetComponent<UILabel> ().text = strInfo;
	}

	void LookOver() {
		Base.GetInit ().GetWindow ("Panel-SweetDay-Present").SetActive (true);
		// The whole tier is passed, so the present window can show its gifts and check its id and
		// pay threshold.
		Base.GetInit ().GetWindow ("Panel-SweetDay-Present").SendMessage ("SetData", m_Data, SendMessageOptions.DontRequireReceiver);
	}
}
