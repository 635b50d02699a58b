/*
 * Shows a scrollable list of owned clothing for one avatar part and routes the player's pick to
 * another window according to the static mode in m_nType. Start builds a fixed pool of row objects
 * stacked downward under m_PosObj, then calls Reset. Reset blanks the icons, clears the download
 * manager's textures and calls RefreshElement, which gathers items, sorts them, drops unowned ones
 * and binds them to rows. Scroll bounds and the starting destination go by SendMessage to other
 * components on the same GameObject (SetMinTop, SetDest_Y, SetMaxTop, ResetForce), none of which
 * is required. Rows and part tabs call back into SelectOne and Reset by message.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClothingList : MonoBehaviour {
	
	public GameObject m_Title_Label;
	
	/// <summary>
	/// Set by SetCheckIndex and forwarded to the check confirm panel, in mode 1 only.
	/// </summary>
	private int m_nCheckIndex = 0;
	
	/// <summary>
	/// Static, so the value is shared by every instance and outlives this object; in this file only
	/// SetOrderData writes it.
	/// </summary>
	public static int m_nType = 2; // 1：检测 2：大厅 3：订单
	
	public GameObject m_Element_Prefab;
	public GameObject m_PosObj;
	
	/// <summary>
	/// Part used by the first Reset; later Reset calls replace it with any part except AVTMAX.
	/// </summary>
	private AttireTle.EAvtPart m_Part = AttireTle.EAvtPart.HAIRFRONT;
	
	private List<AttireTle> m_ClothingData = new List<AttireTle>();
	private List<GameObject> m_ElementList = new List<GameObject>();
	
	/// <summary>
	/// Layout values in an unscaled unit; every use multiplies them by 0.001041667, e.g. 696
	/// becomes about 0.725, 228 about 0.2375 and -500 about -0.52.
	/// </summary>
	private float m_ftLeft = -500;
	private float m_ftTop = 696;
	private float m_ftVSpace = 228;
	/// <summary>
	/// Scroll bounds in world units: MinTop is the anchor's start height, MaxTop grows with the
	/// item count in RefreshElement.
	/// </summary>
	private float m_ftMinTop;
	private float m_ftMaxTop;
	private float m_ftDest_Y;
	
	/// <summary>
	/// Overwritten in Start by DepotWindow.GetElementMax(); this is the pool size, so items beyond
	/// it never get a row.
	/// </summary>
	private int m_nElementNum = 400;
	/// <summary>
	/// Rows visible at once; used only to work out how far the list may scroll.
	/// </summary>
	private int m_nElementNumPerPage = 6;
	
	/// <summary>
	/// Part tabs, indexed in the order RefreshSelectOn maps parts to, from HAIRFRONT at 0 to
	/// HEADDRESS at 7.
	/// </summary>
	public List<GameObject> m_SelectOn = new List<GameObject>();
	
	void Start () {
		m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50467);
		
		float x = m_ftLeft*0.001041667f;
		float y = m_ftTop*0.001041667f;
		float v = m_ftVSpace*0.001041667f;
		// Rows are parented to this anchor, so moving it moves all of them together.
		m_PosObj.transform.position = new Vector3(m_ftLeft*0.001041667f,m_ftTop*0.001041667f,0);
		
		m_ftMinTop = m_ftTop*0.001041667f;
		// The minimum and the initial destination both equal the anchor's start height.
		SendMessage ("SetMinTop", m_ftMinTop,SendMessageOptions.DontRequireReceiver);
		
		m_ftDest_Y = m_ftTop*0.001041667f;
		SendMessage ("SetDest_Y", m_ftDest_Y,SendMessageOptions.DontRequireReceiver);
		
		m_nElementNum = DepotWindow.GetElementMax ();
		// Each row sits v lower than the previous one: with the defaults, row 0 is at y ≈ 0.725,
		// row 1 ≈ 0.4875 and row 2 ≈ 0.25.
		for(int i=0; i < m_nElementNum; i++)
		{
			GameObject obj = (GameObject)Instantiate(m_Element_Prefab,new Vector3(x,y,0), Quaternion.identity);
			
			obj.transform.parent = m_PosObj.transform;
			
			// Names are unique by pool index.
			obj.name = string.Format ("element-{0}", i);
			
			y = y - v;
			
			m_ElementList.Add (obj);
		}
		
		Reset (m_Part);
	}
	
	/// <summary>
	/// Called by Start and, by message, from ClothingListSwitch. AVTMAX leaves m_Part unchanged, so
	/// it reloads the current part.
	/// </summary>
	void Reset(AttireTle.EAvtPart part)
	{
		if (part == AttireTle.EAvtPart.AVTMAX)
		{

		} else 
		{
			m_Part = part;
		}
		
		for(int i=0;i<m_ElementList.Count;i++)
		{
			// Icons are blanked before the download manager's textures are cleared; each visible
			// row loads its icon again in SetClothingData during RefreshElement.
			m_ElementList[i].GetComponent<Clothing_Element_List>().SetIconIsNull();
		}
		
		DownloadManager.GetInit().ClearAllTexture();
		
		RefreshElement();
		// Sent after RefreshElement, so receivers see the new SetMaxTop first.
		SendMessage ("ResetForce",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Rebuilds m_ClothingData from the item table, orders it, keeps only owned items, binds rows,
	/// recomputes the scroll maximum and updates the tabs.
	/// </summary>
	void RefreshElement()
	{
        m_ClothingData.Clear();
        // The HEADDRESS tab gathers eight parts in this order: headdress, earrings, necklace,
        // bracelet, waist decoration, anklet, special and bag, skipping null entries.
        if (m_Part == AttireTle.EAvtPart.HEADDRESS)
        {
            AttireTle[] arStu = Singleton<AttireTleHelper>.InStance().FindAttireTleLt(AttireTle.EAvtPart.HEADDRESS);
            for (int i=0;i<arStu.Length;i++)
            {
                if (arStu[i]!=null)
                {
                    m_ClothingData.Add(arStu[i]);
                }
            }
            arStu = Singleton<AttireTleHelper>.InStance().FindAttireTleLt(AttireTle.EAvtPart.EARRINGS);
            for (int i=0;i<arStu.Length;i++)
            {
                if (arStu[i]!=null)
                {
                    m_ClothingData.Add(arStu[i]);
                }
            }
            arStu = Singleton<AttireTleHelper>.InStance().FindAttireTleLt(AttireTle.EAvtPart.NECKLACE);
            for (int i=0;i<arStu.Length;i++)
            {
                if (arStu[i]!=null)
                {
                    m_ClothingData.Add(arStu[i]);
                }
            }
            arStu = Singleton<AttireTleHelper>.InStance().FindAttireTleLt(AttireTle.EAvtPart.BRACELET);
            for (int i=0;i<arStu.Length;i++)
            {
                if (arStu[i]!=null)
                {
                    m_ClothingData.Add(arStu[i]);
                }
            }
            arStu = Singleton<AttireTleHelper>.InStance().FindAttireTleLt(AttireTle.EAvtPart.WAISTDEC);
            for (int i=0;i<arStu.Length;i++)
            {
                if (arStu[i]!=null)
                {
                    m_ClothingData.Add(arStu[i]);
                }
            }
            arStu = Singleton<AttireTleHelper>.InStance().FindAttireTleLt(AttireTle.EAvtPart.ANKLET);
            for (int i=0;i<arStu.Length;i++)
            {
                if (arStu[i]!=null)
                {
                    m_ClothingData.Add(arStu[i]);
                }
            }
            arStu = Singleton<AttireTleHelper>.InStance().FindAttireTleLt(AttireTle.EAvtPart.SPECIAL);
            for (int i=0;i<arStu.Length;i++)
            {
                if (arStu[i]!=null)
                {
                    m_ClothingData.Add(arStu[i]);
                }
            }
            arStu = Singleton<AttireTleHelper>.InStance().FindAttireTleLt(AttireTle.EAvtPart.BAG);
            for (int i=0;i<arStu.Length;i++)
            {
                if (arStu[i]!=null)
                {
                    m_ClothingData.Add(arStu[i]);
                }
            }
        }
        else
        {
            // Any other part lists only its own items.
            AttireTle[] arStu = Singleton<AttireTleHelper>.InStance().FindAttireTleLt(m_Part);
            for (int i=0;i<arStu.Length;i++)
            {
                if (arStu[i]!=null)
                {
                    m_ClothingData.Add(arStu[i]);
                }
            }
        }
		
		// 排序
		for(int i=0;i<m_ClothingData.Count-1;i++)
		{
			// Bubble sort by nMissionAcitve, ascending. Equal values never swap, so items with the
			// same value keep their gathering order; e.g. values 3,1,2 become 1,2,3. An empty list
			// skips the loop because Count-1 is -1.
			for(int j=0;j<(m_ClothingData.Count-1-i);j++)
			{
				if(m_ClothingData[j].nMissionAcitve > m_ClothingData[j+1].nMissionAcitve)
				{
					AttireTle kTmp = m_ClothingData[j+1];
					m_ClothingData[j+1] = m_ClothingData[j];
					m_ClothingData[j]	 = kTmp;
				}
			}
		}
		
		// Keeps only items with an inventory count above zero, preserving the sorted order.
		List<AttireTle> m_kTmpLt = new List<AttireTle>();
		for(int i=0;i<m_ClothingData.Count;i++)
		{
			AttireInst info = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(m_ClothingData[i].nItemID);
			if (info.nNum > 0)
			{
				m_kTmpLt.Add (m_ClothingData[i]);
			}
		}
		
		m_ClothingData.Clear ();
		m_ClothingData = m_kTmpLt;
		
		// Pool rows past the item count are hidden and the others are rebound in list order.
		for(int i=0;i<m_ElementList.Count;i++)
		{
			if(i >= m_ClothingData.Count)
			{
				m_ElementList[i].SetActive(false);
			}else
			{
				m_ElementList[i].SetActive(true);
				m_ElementList[i].GetComponent<Clothing_Element_List>().SetClothingData(m_ClothingData[i]);
			}
		}
		
		// MaxTop = MinTop + spacing × (items − 6). E.g. 10 items give 0.725 + 0.2375 × 4 = 1.675;
		// with 6 or fewer the result is at or below MinTop and is clamped to it.
		m_ftMaxTop = m_ftMinTop+(m_ftVSpace*0.001041667f)*(m_ClothingData.Count-m_nElementNumPerPage);
		if (m_ftMaxTop < m_ftMinTop)
		{
			m_ftMaxTop = m_ftMinTop;
		}
		SendMessage ("SetMaxTop", m_ftMaxTop,SendMessageOptions.DontRequireReceiver);
		
		RefreshSelectOn();
	}
	
	/// <summary>
	/// Disables the collider of the current part's tab so it gets no clicks, and enables the
	/// others; a part missing from the switch leaves nIndex at -1, so every tab stays enabled.
	/// </summary>
	void RefreshSelectOn()
	{
		int nIndex = -1;
		switch(m_Part)
		{
		case AttireTle.EAvtPart.HAIRFRONT:nIndex = 0;break;
		case AttireTle.EAvtPart.DRESS:nIndex = 1;break;
		case AttireTle.EAvtPart.OVERCOAT:nIndex = 2;break;
		case AttireTle.EAvtPart.CLOTH:nIndex = 3;break;
		case AttireTle.EAvtPart.PANTS:nIndex = 4;break;
		case AttireTle.EAvtPart.SOCKS:nIndex = 5;break;
		case AttireTle.EAvtPart.SHOOES:nIndex = 6;break;
        case AttireTle.EAvtPart.HEADDRESS:nIndex = 7;break;
		}
		
		for(int i=0;i<m_SelectOn.Count;i++)
		{
			if (nIndex == i)
			{
				m_SelectOn[i].GetComponent<BoxCollider>().enabled = false;
			}else
			{
				m_SelectOn[i].GetComponent<BoxCollider>().enabled = true;
			}
			
			// Deactivating and then reactivating each tab re-runs its OnDisable and OnEnable
			// handlers.
			m_SelectOn[i].SetActive(false);
			m_SelectOn[i].SetActive(true);
		}
	}
	
	void SetCheckIndex(int nIndex)
	{
		m_nCheckIndex = nIndex;
	}

	/// <summary>
	/// Empty order until SetOrderData supplies one; passed on to the order confirm panel in mode 3.
	/// </summary>
	private MissionOrderTle m_OrderData = new MissionOrderTle();

	// 订单: 订单详情选衣服 (OrderDeTail)
	void SetOrderData(MissionOrderTle data)
	{
		// Since m_nType is static, order mode stays in effect after this window closes.
		m_OrderData = data;
		m_nType = 3;
	}
	
	/// <summary>
	/// Receives the picked item by message. Mode 1 opens the check confirm panel with the item ID
	/// and the stored check index. Mode 2 hides this list, reopens the shop and commits the item
	/// there. Mode 3 opens the order confirm panel with the order and item ID. Any other value does
	/// nothing.
	/// </summary>
	void SelectOne(AttireTle data)
	{
		if (m_nType == 1)
		{
			Base.GetInit().GetWindow("Panel-CheckConfirm").SetActive(true);
			Base.GetInit().GetWindow("Panel-CheckConfirm").SendMessage("Reset",data.nItemID,SendMessageOptions.DontRequireReceiver);
			Base.GetInit().GetWindow("Panel-CheckConfirm").SendMessage("SetCheckIndex",m_nCheckIndex,SendMessageOptions.DontRequireReceiver);
		}else if (m_nType == 2)
		{
			Base.GetInit().GetWindow("Panel-ClothingList").SetActive(false);
			Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);
			Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
			Base.GetInit().GetWindow("Panel-AinShop").GetComponent<AinShopWindow>().CommitAdvOrder(data.nItemID);
		}else if (m_nType == 3)
		{
			Base.GetInit().GetWindow("Panel-OrderConfirm").SetActive(true);
			Base.GetInit().GetWindow("Panel-OrderConfirm").SendMessage("SetOrderData",m_OrderData,SendMessageOptions.DontRequireReceiver);
			Base.GetInit().GetWindow("Panel-OrderConfirm").SendMessage("SetAttireID",data.nItemID,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Mode 1 returns to the shop and reopens the check window with Reset(false); mode 2 returns to
	/// the shop; mode 3 returns to the order detail panel.
	/// </summary>
	void ClothingList_Close()
	{
		if (m_nType == 1)
		{
			Base.GetInit().GetWindow("Panel-ClothingList").SetActive(false);
			Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);
			Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
	
			Base.GetInit().GetWindow("Panel-CheckWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-CheckWindow").SendMessage("Reset",false,SendMessageOptions.DontRequireReceiver);
		}else if (m_nType == 2)
		{
			Base.GetInit().GetWindow("Panel-ClothingList").SetActive(false);
			Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);
			Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
		}else if (m_nType == 3)
		{
			Base.GetInit().GetWindow("Panel-ClothingList").SetActive(false);
			Base.GetInit().GetWindow("Panel-OrderDetail").SetActive(true);
		}
	}
}
