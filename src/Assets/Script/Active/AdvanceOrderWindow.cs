/*
 * Offers the senior order whose ID the shop window holds in a static field, and shows that order's
 * normal text and prizes. Accept closes this panel, the shop panel and the shop scene, then opens
 * the clothing list in a mode set through a static field. Reject closes the panel and tells the
 * shop window; Close only removes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdvanceOrderWindow : MonoBehaviour {

	public UILabel m_Label_Title;
	public UILabel m_Label_Content;
	public UILabel m_Label_Tip_0;
	public UILabel m_Label_Accept;
	public UILabel m_Label_Reject;
	
	public List<GameObject> m_ElementList = new List<GameObject>();
	private ShopSeniorOrderInfo m_TleData = new ShopSeniorOrderInfo ();

	// Use this for initialization
	void Start () {
		m_Label_Title.text = "高级订单任务";
		m_Label_Tip_0.text = "本单完成后可获得奖励：";
		m_Label_Accept.text = "接受";
		m_Label_Reject.text = "拒绝";
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetData() {
		m_TleData = Singleton<ShopOrderHelper>.InStance ().getSeniorOrderInfoByID (AinShopWindow.m_nAdvOrderID);
		
		m_Label_Content.text = string.Empty;
		for (int i = 0; i < m_ElementList.Count; ++i) {
			m_ElementList[i].SetActive(false);
		}
		if (null != m_TleData) {
			m_Label_Content.text = m_TleData.normal;
			// Slots beyond the order's prize count stay hidden; with three slots and two prizes,
			// slot 2 is hidden.
			for(int i = 0; i < m_ElementList.Count; i ++)
			{
				if(i >= m_TleData.prize.Count)
				{
					m_ElementList[i].SetActive(false);
				}
				else
				{
					m_ElementList[i].SetActive(true);
					m_ElementList[i].GetComponent<Item_Element>().SetData(m_TleData.prize[i]);
				}
			}
		}
	}

	private void Accept()
	{
		Base.GetInit ().DeleteWindow ("Panel-AdvanceOrderWindow");
		Base.GetInit ().GetWindow ("Panel-AinShop").SetActive (false);
		Base.GetInit ().GetScene ("AinShop-Scene").SetActive (false);
		// The static mode is set before the clothing list is activated and sent Reset, so both
		// steps see it.
		ClothingList.m_nType = 2;
		Base.GetInit ().GetWindow ("Panel-ClothingList").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-ClothingList").SendMessage ("Reset", AttireTle.EAvtPart.AVTMAX, SendMessageOptions.DontRequireReceiver);
	}
	
	private void Reject()
	{
		Base.GetInit ().DeleteWindow ("Panel-AdvanceOrderWindow");
        Base.GetInit().GetWindow("Panel-AinShop").GetComponent<AinShopWindow>().RejectAdvanceOrder();
	}

	private void Close()
	{
		Base.GetInit ().DeleteWindow ("Panel-AdvanceOrderWindow");
	}
}
