/*
 * Detail panel for one street. Reset looks the street up by ID and sends each of its goods IDs to
 * the matching preset element; Close deletes this panel and reopens the street list with a
 * refresh.
 */
using System.Collections.Generic;

using UnityEngine;

public class StreetDetailWindow : MonoBehaviour {
	#region 界面模块
	
	public GameObject m_Title_Label;
	
	#endregion
	
	private int m_nStreetID;
	
	public List<GameObject> m_ElementList = new List<GameObject>();
	
	#region 事件函数

	private void Start() {
		m_Title_Label.GetComponent<UILabel>().text = "素材街详情";
	}
	
	private void Reset(int nID)
	{
		m_nStreetID = nID;
		BusinessStreetHelper.BusinssStreetTle data = Singleton<BusinessStreetHelper>.InStance().FindBusinessStreet(m_nStreetID);
		if (data == null) { return; }
		
		// Goods map onto m_ElementList by index, so the list must hold at least as many entries as
		// the street has goods; any extra elements keep their previous content.
		for (int i = 0; i < data.nGoods.Length; i++)
		{
			m_ElementList[i].SendMessage("SetMaterialID", data.nGoods[i], SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void Close()
	{
		Base.GetInit().GetWindow("Panel-StreetDetail").SetActive(false);
		Base.GetInit().DeleteWindow("Panel-StreetDetail");
		
		Base.GetInit().GetWindow("Panel-Street").SetActive(true);
		Base.GetInit().GetWindow("Panel-Street").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
	}
	
	#endregion
}
