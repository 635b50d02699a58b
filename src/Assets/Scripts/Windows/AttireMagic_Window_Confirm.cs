/*
 * Confirmation label: a fixed localized prefix followed by the given name.
 */
using UnityEngine;

public class AttireMagicConfirm : MonoBehaviour 
{
	public GameObject m_Info_Label;
	void Reset(string strName)
	{
		m_Info_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50362);
		m_Info_Label.GetComponent<UILabel>().text += string.Format("{0}",strName);
	}
}
