/*
 * Builds a scrolling list of owned attire matching an order's level and tracks how many of each
 * the player picks to fill that order. SetData loads the order info and prize slots and clears the
 * selection. AddOne, ToAdd and DeleteOne change m_SelectData, and each change runs RefreshUI
 * (total, progress bar, sell collider) and then RefreshElement (available and selected slots,
 * scroll limit). Start creates the slots. CommitOrder hands the selection to AinShopWindow while
 * Close discards it, and both return to the shop.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemSelectWindow : MonoBehaviour 
{
	/// <summary>
	/// One chosen attire: nID is the item ID and nNum how many copies are picked. Being a struct,
	/// an entry must be copied, changed and written back into the list.
	/// </summary>
	public struct ItemSelect
	{
		public int nID;
		public int nNum;
	};

	int m_nSum = 0;
	public GameObject m_Scroll_Obj = null;
	public GameObject m_Progress_FG = null;
	public GameObject m_Label_Progress = null;
	public UILabel m_Label_Title = null;
	public GameObject m_Button_Sale = null;
	public UILabel m_Label_Sale = null;
	public UILabel m_Label_Tip_0 = null;
	public UILabel m_Label_Tip_1 = null;

	//物品栏位
	public GameObject m_Element_Prefab = null;                               //物品Prefab
	public GameObject m_PosObj = null;

	private float m_ftLeft = -333.0f;                                             //物品栏左坐标
	private float m_ftTop = 312.0f;                                               //物品栏上坐标
	private float m_ftVSpace = 152.0f;                                            //物品栏垂直间距

	/// <summary>
	/// Scroll limits in world units, pushed through SetMinTop, SetMaxTop and SetDest_Y messages to
	/// components on this GameObject; m_ftDest_Y is set once, to the top.
	/// </summary>
	private float m_ftMinTop = 0;
	private float m_ftMaxTop = 0;
	private float m_ftDest_Y = 0;

	/// <summary>
	/// ID remembered by AddOne so AddConfirm can add it after the confirmation dialog; 0 means
	/// nothing to add.
	/// </summary>
	private int m_nAddItemID = 0;
	
	private AinShopWindow.NormalOrder m_Data = new AinShopWindow.NormalOrder ();
	private ShopOrderInfo m_TleData = new ShopOrderInfo ();

	private List<ItemSelect> m_SelectData = new List<ItemSelect>();
	public List<GameObject> m_SelectElementList = new List<GameObject> ();

	/// <summary>
	/// Available-attire slots: the template prefab itself plus m_nElementNum clones, so 51 entries
	/// after Start.
	/// </summary>
	private List<GameObject> m_ElementList = new List<GameObject>();
	private int m_nElementNum = 50;                     //物品栏开销
	private int m_nElementNumPerPage = 4;				//物品栏每页个数
	/// <summary>
	/// Converts layout pixels to world units: -333, 312 and 152 become -0.5203125, 0.4875 and
	/// 0.2375.
	/// </summary>
	float ftUIScale = 0.0015625f;                   //UI缩放比例


	public List<GameObject> m_PrizeElementList = new List<GameObject> ();

	// Use this for initialization
	void Start () 
	{
		m_Label_Title.text = "衣物列表";
		m_Label_Sale.text = "出售";
		m_Label_Tip_0.text = "进度：";
		//生成物品栏位
		float x = m_ftLeft * ftUIScale;
		float y = m_ftTop * ftUIScale;
		float space = (m_ftVSpace) * ftUIScale;

		m_PosObj.transform.position = new Vector3(m_ftLeft * ftUIScale, m_ftTop * ftUIScale, 0);

		m_ftMinTop = m_ftTop * ftUIScale;

		SendMessage ("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
		m_ftDest_Y = m_ftTop * ftUIScale;

		SendMessage ("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);
		
		// The template counts as slot 0 where it already sits, so the first clone starts one
		// spacing lower, at y = 0.4875 - 0.2375 = 0.25.
		m_ElementList.Add (m_Element_Prefab);
		y -= space;
		for(int i=0;i<m_nElementNum;i++)
		{
			GameObject obj = (GameObject)Instantiate(m_Element_Prefab, new Vector3(x, y, 0), Quaternion.identity);
			obj.transform.parent = m_PosObj.transform;
			obj.transform.localScale = new Vector3(1,1,1);
			m_ElementList.Add (obj);
			y -= space;
		}

		// Start repeats the refresh because m_ElementList is filled only here; a SetData made
		// before Start finds no slots to fill.
		RefreshUI ();
		RefreshElement ();
		m_Scroll_Obj.SendMessage ("ResetPosition", SendMessageOptions.DontRequireReceiver);
	}

	// Update is called once per frame
	void Update () 
	{
	}
	
	public void SetData(AinShopWindow.NormalOrder data)
	{
		m_Data = data;
		// When this yields null, the tip stays empty, every prize slot stays hidden and RefreshUI
		// falls back to a target of 9999.
		m_TleData = Singleton<ShopOrderHelper>.InStance ().getOrderInfoById (data.nID);
		m_Label_Tip_1.text = string.Empty;

		for(int i = 0; i < m_PrizeElementList.Count; ++i)
		{
			m_PrizeElementList[i].SetActive(false);

		}
		if (m_TleData != null)
		{
			string Tip1 = string.Empty;

			Tip1+="销售";

			Tip1+=string.Format("{0}", m_TleData.lv); 
			Tip1+="星";
			Tip1+="衣服";
			Tip1+=string.Format("{0}",  m_TleData.num);
			Tip1+="件";

			m_Label_Tip_1.text = Tip1;



			for(int i = 0; i < m_PrizeElementList.Count; ++i)
			{
				if(i>=m_TleData.prize.Count)
				{
					m_PrizeElementList[i].SetActive(false);
					
				}
				else
				{
					m_PrizeElementList[i].SetActive(true);
					m_PrizeElementList[i].GetComponent<Item_Element_Num>().SetData(m_TleData.prize[i]);
				}
			}
		}

		m_nSum = 0;
		m_SelectData.Clear ();
		
		RefreshUI ();
		RefreshElement ();
		m_Scroll_Obj.SendMessage ("ResetPosition", SendMessageOptions.DontRequireReceiver);
	}

	private void RefreshUI()
	{
		m_nSum = 0;
		for (int i = 0; i < m_SelectData.Count; i++)
		{
			m_nSum+=m_SelectData[i].nNum;
		}

		// With no order info the target is 9999, so the sell collider stays off unless 9999 copies
		// are picked.
		int num = 9999;

		if(m_TleData!=null)
		{
			num = m_TleData.num;
		}
		m_Label_Progress.GetComponent<UILabel> ().text = string.Format ("{0}/{1}", m_nSum, num);

		//更新进度
		float  ftPersent =  (float)m_nSum / (float)num;
		// Example: 2 picked of 4 gives 0.5 and a bar width of 183; below 0.001, which includes 0
		// picked, the bar is hidden instead of drawn at width 0.
		ftPersent = Mathf.Clamp (ftPersent, 0, 1);
		if (ftPersent < 0.001f)
		{
			m_Progress_FG.SetActive(false);
		}
		else
		{
			m_Progress_FG.SetActive(true);
			m_Progress_FG.GetComponent<UISprite> ().width = (int)(ftPersent * 366);
		}

		// Selling is enabled only once the total reaches the target; below it the button stays
		// visible but its collider ignores clicks.
		if (m_nSum >= num) 
		{
			m_Button_Sale.GetComponent<BoxCollider>().enabled = true;		
		}
		else
		{
			m_Button_Sale.GetComponent<BoxCollider>().enabled = false;		
		}

		m_Button_Sale.SetActive (false);
		m_Button_Sale.SetActive (true);		


	}

	private void RefreshElement()
	{
		//更新成本物品
		int nLV = 9999;
		// Without order info the level filter is 9999, so only attire with nLv 9999 could match.
		if(m_TleData!=null)
		{
			nLV = m_TleData.lv;
		}

		List<AttireTle> list = new List<AttireTle> ();

		//////////////////////////////////////////////////////////////////////////
		///  筛选已拥有的服装
		//////////////////////////////////////////////////////////////////////////
		for(int i = 1; i <= 15; i++)
		{
			// Scans avatar parts 1 to 15, keeping attire of exactly the order's level of which the
			// depot holds at least one.
			AttireTle[] tle = Singleton<AttireTleHelper>.InStance().FindAttireTleLt((AttireTle.EAvtPart)i);
			for(int n=0;n<tle.Length;n++)
			{
				if(tle[n]!=null)
				{
					if(nLV == tle[n].nLv)
					{
						AttireInst data = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(tle[n].nItemID);
						
						if(data!=null && data.nNum>0)
						{
							list.Add(tle[n]);
						}	
					}
				}
			}
		}
		//////////////////////////////////////////////////////////////////////////
		/// 已拥有的服装排序
		//////////////////////////////////////////////////////////////////////////
		for (int i = 0; i < list.Count - 1; ++i)
		{
			// Bubble sort by owned count, highest first: counts 1, 3, 2 end as 3, 2, 1. Equal
			// counts keep their order because only a strictly smaller count is swapped.
			for (int j = 0; j < list.Count - 1 - i; ++j)
			{
				AttireInst data0 = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(list[j].nItemID);
				AttireInst data1 = Singleton<AttrireDepotHelper>.InStance ().FindAttireInstByID (list [j + 1].nItemID);
				if (data0.nNum < data1.nNum) 
				{
					AttireTle temptle = list[j + 1];
					list[j + 1] = list[j];
					list[j] = temptle;
				}
			}	
		}

		//////////////////////////////////////////////////////////////////////////
		/// 更新栏位信息
		//////////////////////////////////////////////////////////////////////////
		for(int i = 0; i < m_ElementList.Count; ++i)
		{
			if(i>=list.Count)
			{
				m_ElementList[i].SetActive(false);
				
			}
			else
			{
				m_ElementList[i].SetActive(true);
				m_ElementList[i].GetComponent<ItemSelect_Element>().SetData(list[i]);
			}
		}
		
		// The scroll limit grows by one spacing for each item beyond one page of 4: 10 items give
		// 0.4875 + 0.2375 × 6 = 1.9125, and 4 or fewer clamp to the top.
		m_ftMaxTop = m_ftMinTop + m_ftVSpace * ftUIScale * (list.Count - m_nElementNumPerPage);
		if (m_ftMaxTop < m_ftMinTop)
		{
			m_ftMaxTop = m_ftMinTop;
		}

		SendMessage ("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);

		//////////////////////////////////////////////////////////////////////////
		/// 选中的栏位 进行加数据显示
		//////////////////////////////////////////////////////////////////////////
		for (int i = 0; i < m_SelectElementList.Count; ++i) 
		{
			if (i >= m_SelectData.Count)
			{
				m_SelectElementList[i].SetActive(false);
				
			} 
			else 
			{
				// Packs ID and count with FillParam; ItemHasSelect_Element reads them back through
				// GetHLex to find the attire and GetLLex for the shown count.
				ItemDesc item = new ItemDesc();
				item.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
				item.FillParam(m_SelectData[i].nID, m_SelectData[i].nNum);
				
				m_SelectElementList[i].SetActive(true);
				m_SelectElementList[i].GetComponent<ItemHasSelect_Element>().SetData(item);
			}
		}
	}

	public void AddOne(int nID)
	{
		m_nAddItemID = nID;
		// Without order info num stays 0, so every add is refused as already full.
		int num = 0;
		if(m_TleData!=null)
		{
			num = m_TleData.num;
		}

		// 提示已经满足订单数量拉  上限为 num 
		if (m_nSum >= num)
		{
			string Tip = string.Empty;
			Tip+="你已经满足订单条件啦";
			Tip+="\n";
			Tip+="快去提交吧！！！";
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Tip,  SendMessageOptions.DontRequireReceiver);

			return;
		}

		AttireInst ai = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(nID);

		// Asks for confirmation when this add would pick the last owned copy. Owning 3 with 2
		// picked triggers the dialog, and AddConfirm then adds the third. An ID not yet picked
		// counts as 0.
		if(GetSelectData(nID).nNum == ai.nNum - 1)
		{
			string content = "衣服全部售出后将无法继续使用，确定要出售此衣服吗？"
				+ "\n" + "（如有重复衣物，建议选择多余衣物销售）";
			CueWindow.GetInit().Open(content, E_CueType.TwoButton, AddConfirm, AddCancel, "确定", "取消", null);

		}
		else
		{
			ToAdd(nID);
		}
	}

	void ToAdd(int nID)
	{
		bool bFind = true;
		for(int i=0;i<m_SelectData.Count;i++)
		{
			if(nID == m_SelectData[i].nID)
			{
				// The list indexer returns a copy of the struct, so the copy is changed and stored
				// back.
				ItemSelect tmpdata = m_SelectData[i];
				tmpdata.nNum += 1;
				m_SelectData[i] = tmpdata;
				bFind = false;
				break;
			}
		}
		
		if(bFind)
		{
			ItemSelect itemdata = new ItemSelect();
			itemdata.nID = nID;
			itemdata.nNum = 1;
			m_SelectData.Add(itemdata);
		}
		
		RefreshUI ();
		RefreshElement ();

	}

	void AddConfirm()
	{
		if (m_nAddItemID == 0) 
		{
			return;
		}
		ToAdd (m_nAddItemID);

	}

	void AddCancel()
	{
	}

	public void DeleteOne(int nID, int nNum)
	{
		int index = -1;
		for(int i=0;i<m_SelectData.Count;i++)
		{
			if(nID == m_SelectData[i].nID)
			{
				ItemSelect tmpdata = m_SelectData[i];
				// Subtracts nNum and drops the entry once it reaches 0 or less; an unknown ID
				// changes nothing but still refreshes.
				tmpdata.nNum -= nNum;
				m_SelectData[i] = tmpdata;

				if(tmpdata.nNum <= 0)
				{
					index = i;
				}
				break;
			}
		}

		if (index != -1) 
		{
			m_SelectData.RemoveAt (index);
		}
		
		RefreshUI ();
		RefreshElement ();
	}

	public ItemSelect GetSelectData(int nID)
	{
		ItemSelect tmpdata = new ItemSelect ();
		tmpdata.nID = 0;
		tmpdata.nNum = 0;
		for(int i=0;i<m_SelectData.Count;i++)
		{
			if(nID == m_SelectData[i].nID)
			{
				tmpdata = m_SelectData[i];
				break;
			}
		}
		return tmpdata;
	}

	void CommitOrder()
	{
		Base.GetInit().GetWindow("Panel-ItemSelectWindow").SetActive(false);

		Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);	
		Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
		// The window is switched back to the shop before CommitNormalOrder receives the order
		// index and selection, and the selection is cleared only after that call returns.
		Base.GetInit().GetWindow("Panel-AinShop").GetComponent<AinShopWindow> ().CommitNormalOrder (m_Data.nIndex, m_SelectData);

		m_nSum = 0;
		m_SelectData.Clear ();

  	}

	void Close()
	{

		m_nSum = 0;
		m_SelectData.Clear ();

		Base.GetInit().GetWindow("Panel-ItemSelectWindow").SetActive(false);

		Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);	
		Base.GetInit().GetScene("AinShop-Scene").SetActive(true);

		// Unlike CommitOrder, closing also clears every texture held by DownloadManager.
		DownloadManager.GetInit ().ClearAllTexture ();
	}

}
