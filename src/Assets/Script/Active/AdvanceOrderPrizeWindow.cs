/*
 * Shows the reward panel for a finished senior shop order. SetData looks up the order's info by
 * ID, picks its success or failure text from a flag, and fills the prize slots from the given
 * list. It keeps that list for GetPrize, which announces each kept item and then deletes the
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdvanceOrderPrizeWindow : MonoBehaviour {

	public UILabel m_Label_Title;
	public UILabel m_Label_Content;
	public UILabel m_Label_Tip_0;
	public UILabel m_Label_GetPrize;
	
	public List<GameObject> m_ElementList = new List<GameObject>();
	private List<ItemDesc> m_PrizeData = new List<ItemDesc>();
	private ShopSeniorOrderInfo m_TleData = new ShopSeniorOrderInfo ();

	// Use this for initialization
	void Start () {
		m_Label_Title.text = "高级订单奖励";
		m_Label_Tip_0.text = "获得奖励：";
		m_Label_GetPrize.text = "领取奖励";
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// nFlag 0 selects the failure text and 1 the success text; any other value leaves the content
	/// empty. If no order info is found, every slot stays hidden and the content stays empty.
	/// </summary>
	public void SetData(int nID, int nFlag, List<ItemDesc> prizeData) {
		m_TleData = Singleton<ShopOrderHelper>.InStance ().getSeniorOrderInfoByID (nID);
		m_PrizeData = prizeData;
		
		m_Label_Content.text = string.Empty;
		for (int i = 0; i < m_ElementList.Count; ++i) {
			m_ElementList[i].SetActive(false);
		}
		if (null != m_TleData) {
			if(0==nFlag)
			{
				m_Label_Content.text = m_TleData.fail;
			}
			else if(1==nFlag)
			{
				m_Label_Content.text = m_TleData.ok;
			}
			for(int i = 0; i < m_ElementList.Count; i ++)
			{
				if(i >= m_PrizeData.Count)
				{
					m_ElementList[i].SetActive(false);
				}
				else
				{
					m_ElementList[i].SetActive(true);
					m_ElementList[i].GetComponent<Item_Element>().SetData(m_PrizeData[i]);
				}
			}
		}
	}

	private void GetPrize()
	{
        for (int i = 0; i < m_PrizeData.Count;++i )
        {
            GameData.ShowItemGet(m_PrizeData[i]);
        }
        Base.GetInit().DeleteWindow("Panel-AdvanceOrderPrizeWindow");
	}
}
