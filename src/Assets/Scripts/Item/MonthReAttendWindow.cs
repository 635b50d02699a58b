/*
 * Stores a re-sign cost and a day count, and writes the cost message into the UILabel on
 * m_Label_Info.
 */
using UnityEngine;

public class MonthReAttendWindow : MonoBehaviour
{
	int m_nCost = 0;	// 补签花费的金币
	int m_nDay = 0;			// 补签的天数

	public GameObject m_Label_Info;			// 补签信息文字

	/// <summary>
	/// The label text is language entry 50167, the cost, entry 50168, a line break, then entry
	/// 50169. For example, a cost of 20 gives &lt;50167&gt;20&lt;50168&gt; with &lt;50169&gt; on
	/// the next line.
	/// </summary>
	void SetCost( int nCost )
	{
		m_nCost = nCost;
		
		string strInfo = string.Empty;
		strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50167);
		strInfo += string.Format("{0}", m_nCost);
		strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50168);
		strInfo += "\n";
		strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50169);
		
		m_Label_Info.GetComponent<UILabel>().text = strInfo;
	}

	void SetDay( int nDay )
	{
		m_nDay = nDay;
	}

	void Confirm()
	{
	}
}
