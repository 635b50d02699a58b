/*
 * Drives a paged clothing shop window built from NGUI-style widgets and Unity SendMessage calls.
 * Start creates one element per slot, sized to the largest per-part catalogue, and lays them out
 * eight to a page under m_PosObj, with each page one screen width to the right of the last.
 * RefreshData filters the catalogue by the current part (part 0 means the promotion list) and the
 * owned filter, sorts it, and gives element i the item at m_ClothingData[i]. Any reorder of that
 * list therefore has to be followed by that push loop. SelectOne fills the detail area and sets
 * the button colliders for one item, and Buy reruns RefreshData and ResetPage after a successful
 * server reply. Dragging adds to m_ftDragDistance, release turns it into a page change, and Update
 * slides m_PosObj toward m_vDestPos.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class DepotWindow : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and outlives this window. This class only ever
    /// sets it to true, which happens when RefreshData builds the promotion list. RefreshSelectOn
    /// hides m_Limit_Sign while it is true.
    /// </summary>
    public static bool m_bLimitClick = false;

    public GameObject			m_Scroll_Obj = null;
    public GameObject			m_Grid_Obj = null;
    public GameObject			m_Button_Limit = null;
    public GameObject			m_Limit_Sign = null;

    public List<GameObject>		m_ItemType_List = new List<GameObject>();
    public GameObject			m_Label_All = null;
    public GameObject			m_Label_HasGet = null;
    public GameObject			m_Label_NoGet = null;
    /// <summary>
    /// Filter applied in RefreshData: 0 keeps every item, 1 keeps items with an AttireInst whose
    /// nNum &gt; 0, and 2 keeps items with an AttireInst whose nNum &lt;= 0. It also indexes
    /// m_ItemType_List, where the matching button gets its collider disabled.
    /// </summary>
    public int					m_nItemType = 0;

    /// <summary>
    /// Set through SetSource and read by ToExit. Only 2 and 3 open another panel; any other value
    /// just hides this window.
    /// </summary>
    public int					m_nSrc = -1;

    public List<GameObject>		m_Lv_List = new List<GameObject>();
    public GameObject			m_Part_Obj = null;
    /// <summary>
    /// Part currently listed. The value 0 is not a catalogue part: RefreshData treats it as the
    /// promotion list and falls back to HAIRFRONT when there are no promotions.
    /// </summary>
    public AttireTle.EAvtPart	m_ePart = AttireTle.EAvtPart.HAIRFRONT;
    public GameObject			m_Title_Label = null;

    /// <summary>
    /// Filtered and sorted list behind the grid; its index i always matches m_ElementList[i] after
    /// RefreshData.
    /// </summary>
    List<AttireTle>				m_ClothingData= new List<AttireTle>();
    AttireTle					m_CurAttire	= new AttireTle();
    /// <summary>
    /// Front and back preview objects created by SetClothingResource and destroyed by HideAll or by
    /// the next SetClothingResource call, so at most one pair exists at a time.
    /// </summary>
    GameObject					m_Clothing_Obj_Front = null;
    GameObject					m_Clothing_Obj_Back = null;

    public GameObject			m_Name_Label = null;
    public GameObject			m_Info_Label = null;
    public GameObject			m_Button_Buy = null;
    public GameObject			m_Button_TryOn = null;
    public GameObject           m_Button_Compose = null;
    public GameObject			m_Lock_Obj = null;

    public List<UILabel>		m_PartNewNumList = new List<UILabel>();

    public GameObject			m_Element_Prefab = null;
    List<GameObject>			m_ElementList = new List<GameObject>();
    //首个的坐标
    float						m_ftLeft = -520;
    float						m_ftTop = -200;
    /// <summary>
    /// Grid spacing in form pixels. Every use multiplies by Param.m_ftFormPixelToWorld, so the
    /// second row sits 324 pixels below the first and each column 265.4 pixels right of the
    /// previous.
    /// </summary>
    float						m_ftHSpace = 265.4f;
    float                       m_ftVSpace = 324f;
    /// <summary>
    /// Overwritten in Start by GetElementMax, so the initial 300 only holds until Start runs.
    /// </summary>
    int							m_nElementNum = 300;
    /// <summary>
    /// Eight per page matches the four-column layout in Start (nIndex % 4 and nIndex / 4), giving
    /// two rows. Changing it also needs the 1080-pixel page offset used in Start and in the
    /// page-turn methods to stay consistent.
    /// </summary>
    int							m_nElementNumPerPage = 8;

    //滑动
    Vector3						m_vDestPos = Vector3.zero;
    /// <summary>
    /// Accumulated horizontal drag since the last page turn, in units of screen heights times two.
    /// While its magnitude exceeds 0.01, Update pins the grid to m_vDestPos plus this offset
    /// instead of gliding.
    /// </summary>
    float						m_ftDragDistance = 0.0f;

    //翻页
    public int					m_nCurPageNum = 1;
    /// <summary>
    /// Recomputed by ResetPage from the list size; it is never below 1.
    /// </summary>
    int							m_nMaxPageNum = 1;
    public GameObject			m_PageLabel = null;
    public List<GameObject>		m_SelectOn = new List<GameObject>();

    //VIP兑换
    private int m_vipID;

    public GameObject m_PosObj = null;         // element物体的父物体

    //穿在身上
	public GameObject			m_Attire_Point = null;

    /// <summary>
    /// Casts the values 1 to 15 to parts and returns the longest catalogue array among them. For
    /// example, parts with 12, 40 and 7 entries give 40, which is how many elements Start creates.
    /// </summary>
    public static int GetElementMax()
     {
        int nMaxElementCount = 0;

        for (int i = 1; i <= 15; i++)
        {
            AttireTle[] attireTles = Singleton<AttireTleHelper>.InStance().FindAttireTleLt((AttireTle.EAvtPart)i);
            if (nMaxElementCount < attireTles.Length)
             {
                nMaxElementCount = attireTles.Length;
            }
        }
        return nMaxElementCount;
    }

    void Start()
    {
        // Fixed title text; the three filter labels below come from the language table instead.
        m_Title_Label.GetComponent<UILabel>().text = "逛街";

        //语言
        m_Label_All.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50474);
        m_Label_HasGet.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50475);
        m_Label_NoGet.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50476);
        
        // Layout constants are kept in form pixels and converted to world units here once for the
        // layout loop.
        float NewLeft = m_ftLeft * Param.m_ftFormPixelToWorld;
        float NewTop = m_ftTop * Param.m_ftFormPixelToWorld;
        float NewHSpace = m_ftHSpace * Param.m_ftFormPixelToWorld;
        float NewVSpace = m_ftVSpace * Param.m_ftFormPixelToWorld;

        // Clicks on the VIP discount button open vipAbateObj through VIPAbateEvent. The button
        // itself stays disabled until SelectOne runs.
        vipAbateBtn.SetClickEvent(new ClickEvent(VIPAbateEvent), string.Empty);

        // 获得一共衣服的数量
        m_nElementNum = GetElementMax();
                
        // Slot index within the current page, from 0 to 7. It restarts at 0 each time a page
        // fills.
        int nIndex = 0;

        // 左右各有一个transform父物体，用来平移，达到翻页效果
        m_PosObj.transform.position = new Vector3(m_ftLeft * Param.m_ftFormPixelToWorld, m_ftTop * Param.m_ftFormPixelToWorld);
        
        // Element i lands in column nIndex % 4 and row nIndex / 4 of its page. After every eighth
        // element the x origin moves 1080 pixels right, so pages sit side by side. For example,
        // element 9 is slot 1 of the second page, at x = left + 1080 + 265.4 pixels and y = top.
        // Elements are positioned in world space before being parented, so they keep those
        // positions under m_PosObj.
        for (int i = 0; i < m_nElementNum; i++)
        {
            GameObject newElement_Obj = (GameObject)Instantiate(m_Element_Prefab, new Vector3(NewLeft + nIndex % 4 * NewHSpace, NewTop - nIndex / 4 * NewVSpace, 0), Quaternion.identity);
            newElement_Obj.transform.parent = m_PosObj.transform;
            newElement_Obj.name = string.Format("element-{0}", i);
            m_ElementList.Add(newElement_Obj);
            nIndex++;
            if (m_nElementNumPerPage == nIndex)
             {
                nIndex = 0;
                NewLeft += 1080 * Param.m_ftFormPixelToWorld;
            }
        }
        // Data must be filled before ResetPage, which derives the page count from m_ClothingData.
        RefreshData();
        ResetPage(true);
    }

    /// <summary>
    /// While a drag is in progress the container follows the pointer exactly. Otherwise it moves
    /// toward m_vDestPos at 3 world units per second, which produces the page-turn glide after
    /// PressEvent shifts m_vDestPos.
    /// </summary>
    void Update()
    {
        Vector3 destPos = m_PosObj.transform.position;
        if (Mathf.Abs(m_ftDragDistance) > 0.01f)
         {
            destPos = m_vDestPos;
            destPos.x += m_ftDragDistance;
        }
        else
        {
            destPos = Vector3.MoveTowards(destPos, m_vDestPos, Time.deltaTime * 3.0f);
        }
        m_PosObj.transform.position = destPos;
    }

    /// <summary>
    /// 更新某一分类(部件)的新品数量
    /// </summary>
    /// <param name="part"></param>
    void UpdateNewNum(AttireTle.EAvtPart part)
     {
        // Part 0 is the promotion list, which has no badge.
        if (part == 0) return;

        int num = GetNewItemNum(part);

        // Badges are indexed like the part tabs. Index 0, which covers HAIRBACK and any unmapped
        // part, is skipped because of the idx >= 1 check.
        int idx = EPart_To_Index(part);
        if (idx >= 1 && idx < m_PartNewNumList.Count)
         {
            if (num > 0)
             {
                m_PartNewNumList[idx].gameObject.SetActive(true);
                m_PartNewNumList[idx].text = num.ToString();
            }
            else
             {
                m_PartNewNumList[idx].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Counts items of the part that are unlocked and unseen. An item counts when its
    /// nMissionAcitve is at most the mission id of the player's highest active map point, its
    /// AttireInst exists, isClick is false and nNewFlag is 1. If that map point cannot be found,
    /// the result is 0.
    /// </summary>
    int GetNewItemNum(AttireTle.EAvtPart part)
     {
        int iCount = 0;
        AttireTle[] attireTles = Singleton<AttireTleHelper>.InStance().FindAttireTleLt(part);

        for (int i = 0; i < attireTles.Length; i++)
         {
            if (null != attireTles[i])
             {
                // 被激活了，但没被点击过
                AttireInst Att = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(attireTles[i].nItemID);
                // The result of this lookup does not depend on i, so every item in the loop is
                // compared against the same mission id.
                MissionPoint mp = Singleton<MapHelper>.InStance().FindMapMissionPoint((int)Singleton<PlayerHelper>.InStance().nMaxActivePoint);
                if (mp != null)
                {
                    if (attireTles[i].nMissionAcitve <= mp.nMissionID)
                    {
                        if (Att != null)
                        {
                            // 被激活
                            if (!Att.isClick && Att.nNewFlag == 1)
                                iCount++;
                        }
                    }
                }
            }
        }

        return iCount;
    }

    void RefreshCurPartNewItem()
     {
        UpdateNewNum(m_ePart);
    }

    /// <summary>
    /// Covers the fifteen parts that have a badge slot. HAIRBACK is left out, and it would map to
    /// the skipped index 0 anyway.
    /// </summary>
    void RefreshAllPartNewItem()
     {
        UpdateNewNum(AttireTle.EAvtPart.HAIRFRONT);
        UpdateNewNum(AttireTle.EAvtPart.DRESS);
        UpdateNewNum(AttireTle.EAvtPart.OVERCOAT);
        UpdateNewNum(AttireTle.EAvtPart.CLOTH);
        UpdateNewNum(AttireTle.EAvtPart.PANTS);
        UpdateNewNum(AttireTle.EAvtPart.SOCKS);
        UpdateNewNum(AttireTle.EAvtPart.SHOOES);
        UpdateNewNum(AttireTle.EAvtPart.HEADDRESS);
        UpdateNewNum(AttireTle.EAvtPart.EARRINGS);
        UpdateNewNum(AttireTle.EAvtPart.NECKLACE);
        UpdateNewNum(AttireTle.EAvtPart.BRACELET);
        UpdateNewNum(AttireTle.EAvtPart.WAISTDEC);
        UpdateNewNum(AttireTle.EAvtPart.ANKLET);
        UpdateNewNum(AttireTle.EAvtPart.SPECIAL);
        UpdateNewNum(AttireTle.EAvtPart.BAG);

    }

    /// <summary>
    /// Clears the selection and the detail panel: all selection marks are reset, the preview
    /// objects are destroyed, the labels are blanked, and the buy, try-on and compose colliders are
    /// disabled.
    /// </summary>
    void HideAll()
    {
        vipAbateBtn.isEnabled = false;
        for (int i = 0; i < m_ElementList.Count; i++)
            m_ElementList[i].SendMessage("SetSelectSign", 0, SendMessageOptions.DontRequireReceiver);

        if (null != m_Clothing_Obj_Front)
         {
            Destroy(m_Clothing_Obj_Front);
            m_Clothing_Obj_Front = null;
        }
        if (null != m_Clothing_Obj_Back)
         {
            Destroy(m_Clothing_Obj_Back);
            m_Clothing_Obj_Back = null;
        }

        m_Name_Label.GetComponent<UILabel>().text = string.Empty;
        m_Info_Label.GetComponent<UILabel>().text = string.Empty;
        m_Button_Buy.GetComponent<BoxCollider>().enabled = false;
        // The object is toggled off and on so that components which react to OnEnable see the new
        // collider state right away. The same pattern follows every collider change in this class.
        m_Button_Buy.SetActive(false);
        m_Button_Buy.SetActive(true);
        m_Button_TryOn.GetComponent<BoxCollider>().enabled = false;
        m_Button_TryOn.SetActive(false);
        m_Button_TryOn.SetActive(true);
        m_Button_Compose.GetComponent<BoxCollider>().enabled = false;
        m_Button_Compose.SetActive(false);
        m_Button_Compose.SetActive(true);
        m_Lock_Obj.SetActive(false);
        for (int i = 0; i < m_Lv_List.Count; i++)
            m_Lv_List[i].SetActive(false);
        m_AbateBG_Obj.SetActive(false);
        // Cleared because the next selection loads its clothing assets again.
        ClothingResManager.GetInit().ClearAllAssetBundle(false);
    }

    /// <summary>
    /// Rebuilds the whole window for a part. AVTMAX keeps the current m_ePart, which lets the
    /// filter buttons rerun the rebuild without changing the tab.
    /// </summary>
    void Reset(AttireTle.EAvtPart part)
     {
        if (part == AttireTle.EAvtPart.AVTMAX)
         {
           
        }
        else
        {
            m_ePart = part;
        }

        //部件按钮的设置
        m_Part_Obj.SendMessage("SetMaxLeft", 0.0f, SendMessageOptions.DontRequireReceiver);
        // Gives the part tab strip a horizontal scroll range from 0 to -1000 form pixels.
        m_Part_Obj.SendMessage("SetMinLeft", -1000 * Param.m_ftFormPixelToWorld, SendMessageOptions.DontRequireReceiver);

        //新手
        BroadcastMessage("RefreshNewbie", SendMessageOptions.DontRequireReceiver);

        // Both the container and its target are snapped to page one before RefreshData and
        // ResetPage(true). This prevents a glide back from a previous page. HideAll runs last so
        // the selection is cleared after the elements have received their new data.
        m_PosObj.transform.position = new Vector3(m_ftLeft * Param.m_ftFormPixelToWorld, m_ftTop * Param.m_ftFormPixelToWorld);
        m_vDestPos = m_PosObj.transform.position;
        RefreshData();
        ResetPage(true);
        RefreshSelectOn();
        RefreshAllPartNewItem();
        RefreshItemTypeButton();

        HideAll();
    }

    /// <summary>
    /// Maps a part to its tab and badge slot, from 0 to 15. Any part without a case, including 0
    /// for the promotion list, also maps to 0, the same as HAIRBACK.
    /// </summary>
    int EPart_To_Index(AttireTle.EAvtPart ePart)
     {
        int nIndex = 0;
        switch (ePart)
         {
            case AttireTle.EAvtPart.HAIRBACK: nIndex = 0; break;
            case AttireTle.EAvtPart.HAIRFRONT: nIndex = 1; break;
            case AttireTle.EAvtPart.DRESS: nIndex = 2; break;
            case AttireTle.EAvtPart.OVERCOAT: nIndex = 3; break;
            case AttireTle.EAvtPart.CLOTH: nIndex = 4; break;
            case AttireTle.EAvtPart.PANTS: nIndex = 5; break;
            case AttireTle.EAvtPart.SOCKS: nIndex = 6; break;
            case AttireTle.EAvtPart.SHOOES: nIndex = 7; break;
            case AttireTle.EAvtPart.HEADDRESS: nIndex = 8; break;
            case AttireTle.EAvtPart.EARRINGS: nIndex = 9; break;
            case AttireTle.EAvtPart.NECKLACE: nIndex = 10; break;
            case AttireTle.EAvtPart.BRACELET: nIndex = 11; break;
            case AttireTle.EAvtPart.WAISTDEC: nIndex = 12; break;
            case AttireTle.EAvtPart.ANKLET: nIndex = 13; break;
            case AttireTle.EAvtPart.SPECIAL: nIndex = 14; break;
            case AttireTle.EAvtPart.BAG: nIndex = 15; break;
            default:  break;
        }

        return nIndex;
    }

    /// <summary>
    /// Lights only the tab whose index matches the current part, so the promotion list (part 0)
    /// lights slot 0.
    /// </summary>
    void RefreshSelectOn()
     {
        int nIndex = EPart_To_Index(m_ePart);

        for (int i = 0; i < m_SelectOn.Count; i++)
         {
            if (nIndex == i) m_SelectOn[i].SetActive(true);
            else             m_SelectOn[i].SetActive(false);
        }

        if (m_bLimitClick)
        {
            m_Limit_Sign.SetActive(false);
        }
        else
        {
            m_Limit_Sign.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds m_ClothingData and pushes it to the elements. The limit button and grid are only
    /// re-laid out when the button's visibility actually changes.
    /// </summary>
    void RefreshData()
    {
        if (Singleton<AttrireDepotHelper>.InStance().mClothPromotion.Count == 0)
        {
            if (m_Button_Limit.activeSelf)
            {
                m_Button_Limit.SetActive(false);
                m_Grid_Obj.SendMessage("Reposition", SendMessageOptions.DontRequireReceiver);
                m_Scroll_Obj.SendMessage("ResetPosition", SendMessageOptions.DontRequireReceiver);
            }
            // With no promotions, part 0 would list nothing, so the window falls back to the first
            // hair tab.
            if (m_ePart == 0)
            {
                m_ePart = AttireTle.EAvtPart.HAIRFRONT;
            }
        }
        else
        {
            if (false == m_Button_Limit.activeSelf)
             {
                m_Button_Limit.SetActive(true);
                m_Grid_Obj.SendMessage("Reposition", SendMessageOptions.DontRequireReceiver);
                m_Scroll_Obj.SendMessage("ResetPosition", SendMessageOptions.DontRequireReceiver);
            }
        }

        // The list is rebuilt from scratch on every call; items are never kept from a previous
        // filter.
        m_ClothingData.Clear();

        //显示全部限购商品
        if (m_ePart == 0)
        {
            // Records that the promotion tab has been opened, which hides m_Limit_Sign in
            // RefreshSelectOn.
            m_bLimitClick = true;

            for (int i = 0; i < Singleton<AttrireDepotHelper>.InStance().mClothPromotion.Count; i++ )
            {
                ClothProgmoCtx env = Singleton<AttrireDepotHelper>.InStance().mClothPromotion[i];
                //type为2或type为3并且排除已售完的物品
                if ((env.mod == 2 || env.mod == 3) && env.num <= 0)
                {
                    // Promotions with mod 2 or 3 and a stock of num <= 0 are skipped. Other modes
                    // are listed regardless of stock.
                    continue;
                }

                AttireTle attireTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(env.id);

                // In filter 2, an item appears only if it has an AttireInst with nNum <= 0. An
                // item that has no AttireInst is left out of both filter 1 and filter 2.
                switch (m_nItemType)
                {
                    case 0:
                        m_ClothingData.Add(attireTle);
                        break;
                    case 1:
                        AttireInst attinst1 = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(attireTle.nItemID);
                        if (null != attinst1 && attinst1.nNum > 0)
                         {
                            m_ClothingData.Add(attireTle);
                        }
                        break;
                    case 2:
                        AttireInst attinst2 = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(attireTle.nItemID);
                        if (null != attinst2 && attinst2.nNum <= 0)
                         {
                            m_ClothingData.Add(attireTle);
                        }
                        break;
                    default: break;
                }
            }

            // 排序 以部位优先级
            for (int i = 0; i < m_ClothingData.Count - 1; i ++)
            {
                // Bubble sort by ascending nPart. Because it swaps only on a strict >, items with
                // equal parts keep their promotion order, and TaxisByOrigin(1) depends on this
                // grouping.
                for (int j = 0; j < m_ClothingData.Count - 1 - i; j ++)
                {
                    if (m_ClothingData[j].nPart > m_ClothingData[j + 1].nPart)
                    {
                        AttireTle temp = m_ClothingData[j + 1];
                        m_ClothingData[j + 1] = m_ClothingData[j];
                        m_ClothingData[j] = temp;
                    }
                }
            }

            TaxisByOrigin(1);	// 1代表按 部件 排序
        }
        else
        {
            // 临时数组
            AttireTle[] attireTempAry = Singleton<AttireTleHelper>.InStance().FindAttireTleLt(m_ePart);

            // The part catalogue skips entries whose nVisable is not 0. Unlike the promotion
            // branch, it has no stock check.
            for (int i = 0; i < attireTempAry.Length; i++)
            {
                if (null != attireTempAry[i])
                 {
                    if (attireTempAry[i].nVisable != 0) continue;

                    switch (m_nItemType)
                     {
                        case 0: m_ClothingData.Add(attireTempAry[i]); break;
                        case 1:
                            AttireInst atti = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(attireTempAry[i].nItemID);
                            if (null != atti && atti.nNum > 0)
                                m_ClothingData.Add(attireTempAry[i]);
                            break;
                        case 2:
                            AttireInst attinst2 = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(attireTempAry[i].nItemID);
                            if (null != attinst2 && attinst2.nNum <= 0)
                             {
                                m_ClothingData.Add(attireTempAry[i]);
                            }
                            break;
                        default: break;
                    }
                }
            }
            // 排序 以任务优先级
            for (int i = 0; i < m_ClothingData.Count - 1; i ++)
            {
                // Stable bubble sort by ascending nMissionAcitve, the grouping that
                // TaxisByOrigin(0) expects.
                for (int j = 0; j < m_ClothingData.Count - 1 - i; j ++)
                {
                    if (m_ClothingData[j].nMissionAcitve > m_ClothingData[j + 1].nMissionAcitve)
                    {
                        AttireTle temp = m_ClothingData[j + 1];
                        m_ClothingData[j + 1] = m_ClothingData[j];
                        m_ClothingData[j] = temp;
                    }
                }
            }

            TaxisByOrigin(0);	// 排序 : 0 代表 按照任务优先级排序(VIP / 剧情 / 活动)
        }

        // Editor-only check: it warns when an item's recipe rewards a different item id than the
        // item itself.
        if (Application.isEditor)
         {
            for (int i = 0; i < m_ClothingData.Count; i++)
             {
                RecipeTle recipeTle = Singleton<RecipeHelper>.InStance().FindRecipe(m_ClothingData[i].nRecipeID);
                if (recipeTle != null && m_ClothingData[i].nItemID != recipeTle.nRewardItem)
                 {
                    Debug.LogWarning(Singleton<LanguageHelper>.InStance().FindLanguage(50477) + m_ClothingData[i].nItemID);
                }
            }
        }

        // Element i gets item i. Elements beyond the list are deactivated rather than destroyed,
        // so later refreshes can reuse them.
        for (int i = 0; i < m_ElementList.Count; i++)
         {
            if (i >= m_ClothingData.Count)
             {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetClothingData", m_ClothingData[i], SendMessageOptions.DontRequireReceiver);
            }
        }

        for (int i = 0; i < m_ElementList.Count; i++)
         {
            // Clears any selection mark left from before the data changed.
            m_ElementList[i].SendMessage("SetSelectSign", 0, SendMessageOptions.DontRequireReceiver);
        }

        UpdateIconInfo();
    }

    /// <summary>
    /// Expects m_ClothingData to be sorted ascending by the key (0 selects nMissionAcitve, 1
    /// selects nPart). It starts a new group each time the key rises above the previous group's
    /// key, then reorders each group by nOrigin: 2 first, then 1, then 5, then all others, keeping
    /// the relative order inside each bucket. For example, keys 3,3,5,5 with origins 1,2,2,4 give
    /// the groups [A,B] and [C,D], which become B,A,C,D. Any other nSrcType leaves the list
    /// unchanged.
    /// </summary>
    void TaxisByOrigin(int nSrcType)
    {
        // 由List衣服优先级排序 转换为 二维数组根据 任务排序 再根据 衣服优先级排序 再以最大的尺寸返回List
        List<List<AttireTle>> attireTempMore = new List<List<AttireTle>>();
        List<AttireTle> attireTempOne = new List<AttireTle>();

        // Starts at 0, so the first item with a positive key closes an empty leading group. An
        // empty group adds nothing when the list is rebuilt, and items with keys of 0 or less stay
        // in that leading group.
        int nCurContrast = 0;
        int nCurPart = 0;

        if (nSrcType == 0)
        {
            for (int i = 0; i < m_ClothingData.Count; i++)
            {
                if (nCurContrast < m_ClothingData[i].nMissionAcitve)
                {
                    nCurContrast = m_ClothingData[i].nMissionAcitve;
                    attireTempMore.Add(attireTempOne);
                    attireTempOne = new List<AttireTle>();
                }
                attireTempOne.Add(m_ClothingData[i]);
            }
            attireTempMore.Add(attireTempOne);
            attireTempOne = new List<AttireTle>();
        }
        else if (nSrcType == 1)
        {
            for (int i = 0; i < m_ClothingData.Count; i++)
            {
                if (nCurPart < m_ClothingData[i].nPart)
                {
                    nCurPart = m_ClothingData[i].nPart;
                    attireTempMore.Add(attireTempOne);
                    attireTempOne = new List<AttireTle>();
                }
                attireTempOne.Add(m_ClothingData[i]);
            }
            attireTempMore.Add(attireTempOne);
            attireTempOne = new List<AttireTle>();
        }
        else
        {
            return;
        }

        // 根据二维数组进行各个List进行排序
        for (int i = 0; i < attireTempMore.Count; i++)
        {
            attireTempOne = new List<AttireTle>();
            for (int j = 0; j < attireTempMore[i].Count; j++)
            {
                if (attireTempMore[i][j].nOrigin == 2) attireTempOne.Add(attireTempMore[i][j]);
            }
            for (int j = 0; j < attireTempMore[i].Count; j++)
            {
                if (attireTempMore[i][j].nOrigin == 1) attireTempOne.Add(attireTempMore[i][j]);
            }
            for (int j = 0; j < attireTempMore[i].Count; j++)
            {
                if (attireTempMore[i][j].nOrigin == 5) attireTempOne.Add(attireTempMore[i][j]);
            }
            for (int j = 0; j < attireTempMore[i].Count; j++)
            {
                if (attireTempMore[i][j].nOrigin == 2) continue;
                if (attireTempMore[i][j].nOrigin == 1) continue;
                if (attireTempMore[i][j].nOrigin == 5) continue;

                attireTempOne.Add(attireTempMore[i][j]);
            }

            attireTempMore[i] = attireTempOne;
        }

        // 还原数组
        m_ClothingData = new List<AttireTle>();
        for (int i = 0; i < attireTempMore.Count; i++)
        {
            m_ClothingData.AddRange(attireTempMore[i]);
        }
    }

    /// <summary>
    /// Works only on the current page's eight elements. For example, page 3 covers indices 16 to
    /// 23. Their icons are hidden before the downloaded textures are cleared and shown again
    /// afterwards, so no element keeps a texture that has just been released.
    /// </summary>
    void UpdateIconInfo()
    {
        int nIndex = 0;
        for (int i = 0; i < m_nElementNumPerPage; i++)
         {
            nIndex = i + (m_nCurPageNum - 1) * m_nElementNumPerPage;
            if (nIndex < m_ElementList.Count)
                m_ElementList[nIndex].SendMessage("HideIcon", SendMessageOptions.DontRequireReceiver);
        }
        DownloadManager.GetInit().ClearAllTexture();
        for (int i = 0; i < m_nElementNumPerPage; i++)
        {
            nIndex = i + (m_nCurPageNum - 1) * m_nElementNumPerPage;
            if (nIndex < m_ElementList.Count)
                m_ElementList[nIndex].SendMessage("ShowIcon", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Rounds up when dividing into pages, with a minimum of one page: 17 items give 3 pages and 0
    /// items give 1. bFirst jumps to page 1, and callers that pass it also reset the container
    /// position. Otherwise the current page is only clamped when the list has shrunk.
    /// </summary>
    void ResetPage(bool bFirst)
     {
        //重置页码
        m_nMaxPageNum = m_ClothingData.Count % m_nElementNumPerPage == 0 ? (m_ClothingData.Count / m_nElementNumPerPage) : (m_ClothingData.Count / m_nElementNumPerPage + 1);
        if (m_nMaxPageNum < 1)
            m_nMaxPageNum = 1;

		if (bFirst)
		{
			m_nCurPageNum = 1;			
		}
		else
		{
			if (m_nCurPageNum > m_nMaxPageNum)
			{
				m_nCurPageNum = m_nMaxPageNum;
			}
		}

        // The page label receives the current page and page count together in one message.
        PageNumInfo pageinfo;
		pageinfo = new PageNumInfo();
        pageinfo.nCurPage = m_nCurPageNum;
        pageinfo.nMaxPage = m_nMaxPageNum;
        m_PageLabel.SendMessage("SetPage", pageinfo, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Builds the preview from up to two prefabs. It takes the union bounding box of their pixel
    /// offsets, shrinks it uniformly to fit 410 by 600 pixels, and centres it on m_Attire_Point.
    /// Any earlier preview is destroyed first.
    /// </summary>
    void SetClothingResource(ClothingResInfo info)
     {
        if (null != m_Clothing_Obj_Front)
         {
            Destroy(m_Clothing_Obj_Front);
            m_Clothing_Obj_Front = null;
        }
        if (null != m_Clothing_Obj_Back)
         {
            Destroy(m_Clothing_Obj_Back);
            m_Clothing_Obj_Back = null;
        }

        //对象
        UnityEngine.Object objPrefab_0 = info.prefab_0;
        UnityEngine.Object objPrefab_1 = info.prefab_1;
        ClothingOffset objOffset_0 = info.offset_0;
        ClothingOffset objOffset_1 = info.offset_1;

        //使用的系数
        float ftRate = 1.0f;
        //最小左
        int nMinLeft = int.MaxValue;
        //最小顶
        int nMinTop = int.MaxValue;
        //最大右
        int nMaxRight = 0;
        //最大下
        int nMaxBottom = 0;
        //Attire实际带来的宽
        int nAttireWidth = 0;
        //Attire实际带来的高
        int nAttireHeight = 0;

        // Offsets with zero width or height are left out of the bounding box, so a missing layer
        // does not stretch it.
        if (objOffset_0.nWidth > 0 && objOffset_0.nHeight > 0)
        {
            if (nMinLeft > objOffset_0.nLeft)
            {
                nMinLeft = objOffset_0.nLeft;
            }
            if (nMinTop > objOffset_0.nTop)
            {
                nMinTop = objOffset_0.nTop;
            }
            if (nMaxRight < objOffset_0.nLeft + objOffset_0.nWidth)
            {
                nMaxRight = objOffset_0.nLeft + objOffset_0.nWidth;
            }
            if (nMaxBottom < objOffset_0.nTop + objOffset_0.nHeight)
            {
                nMaxBottom = objOffset_0.nTop + objOffset_0.nHeight;
            }
        }
        if (objOffset_1.nWidth > 0 && objOffset_1.nHeight > 0)
        {
            if (nMinLeft > objOffset_1.nLeft)
            {
                nMinLeft = objOffset_1.nLeft;
            }
            if (nMinTop > objOffset_1.nTop)
            {
                nMinTop = objOffset_1.nTop;
            }
            if (nMaxRight < objOffset_1.nLeft + objOffset_1.nWidth)
            {
                nMaxRight = objOffset_1.nLeft + objOffset_1.nWidth;
            }
            if (nMaxBottom < objOffset_1.nTop + objOffset_1.nHeight)
            {
                nMaxBottom = objOffset_1.nTop + objOffset_1.nHeight;
            }
        }

        //Attire实际带来的宽
        nAttireWidth = nMaxRight - nMinLeft;
        //Attire实际带来的高
        nAttireHeight = nMaxBottom - nMinTop;
        // The scale starts at 1 and only ever shrinks, taking the tighter of the two limits. For
        // example, a box of 820 by 900 gives min(410/820, 600/900) = 0.5.
        if (nAttireWidth > 410 && ftRate > 410.0f / nAttireWidth)
        {
            ftRate = 410.0f / nAttireWidth;
        }
        if (nAttireHeight > 600 && ftRate > 600.0f / nAttireHeight)
        {
            ftRate = 600.0f / nAttireHeight;
        }

        // Moves from the anchor point to the top-left corner of the scaled box: half the width to
        // the left and half the height up.
        Vector3 originPos = m_Attire_Point.transform.position;
        originPos.x -= nAttireWidth * ftRate * 0.5f * Param.m_ftFormPixelToWorld;
        originPos.y += nAttireHeight * ftRate * 0.5f * Param.m_ftFormPixelToWorld;

        if (null != objPrefab_0)
         {
            Vector3 newPos = originPos;
            // Each layer sits at its own offset from the box's top-left corner. y is subtracted
            // because pixel tops grow downward while world y grows upward.
            newPos.x += (objOffset_0.nLeft - nMinLeft) * ftRate * Param.m_ftFormPixelToWorld;
            newPos.y -= (objOffset_0.nTop - nMinTop) * ftRate * Param.m_ftFormPixelToWorld;
            m_Clothing_Obj_Front = (GameObject)Instantiate(objPrefab_0, newPos, Quaternion.identity);
            // The texture is resized to the scaled pixel size so that it matches the position
            // computed above.
            m_Clothing_Obj_Front.GetComponent<UITexture>().width = (int)(objOffset_0.nWidth * ftRate);
            m_Clothing_Obj_Front.GetComponent<UITexture>().height = (int)(objOffset_0.nHeight * ftRate);
            m_Clothing_Obj_Front.transform.parent = m_Attire_Point.transform;
        }
        if (null != objPrefab_1)
        {
            Vector3 newPos = originPos;
            newPos.x += (objOffset_1.nLeft - nMinLeft) * ftRate * Param.m_ftFormPixelToWorld;
            newPos.y -= (objOffset_1.nTop - nMinTop) * ftRate * Param.m_ftFormPixelToWorld;
            m_Clothing_Obj_Back = (GameObject)Instantiate(objPrefab_1, newPos, Quaternion.identity);
            m_Clothing_Obj_Back.GetComponent<UITexture>().width = (int)(objOffset_1.nWidth * ftRate);
            m_Clothing_Obj_Back.GetComponent<UITexture>().height = (int)(objOffset_1.nHeight * ftRate);
            m_Clothing_Obj_Back.transform.parent = m_Attire_Point.transform;
        }
    }

    /// <summary>
    /// Shows one item in the detail area. Each element gets the item id and marks itself if it
    /// matches. The buttons are enabled only when the item's mission has been reached.
    /// </summary>
    void SelectOne(AttireTle tempOne)
    {
        vipAbateBtn.isEnabled = true;
		for (int i = 0; i < m_ElementList.Count; i++)
        {
			m_ElementList[i].SendMessage("SetSelectSign", tempOne.nItemID, SendMessageOptions.DontRequireReceiver);
        }

        // Sends Cover_Next to three cover panels on every selection.
        Base.GetInit().GetWindow("Panel-Cover-Mission-3").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-Achieve").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-AttireMake").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);

        //显示
        m_CurAttire = tempOne;
        // The load request goes to the components on this same GameObject, keyed by the item id.
        this.SendMessage("LoadClothingRes", m_CurAttire.nItemID, SendMessageOptions.DontRequireReceiver);
        m_Name_Label.GetComponent<UILabel>().text = m_CurAttire.strName;
        m_Info_Label.GetComponent<UILabel>().text = m_CurAttire.strDesc;

        // 是否开启
        int nMissionToMP = GameData.MissionID_To_MissionPointID(m_CurAttire.nMissionAcitve);
        // An item counts as open when its mission maps to a point greater than 0 and no higher
        // than the player's highest active point. For example, point 12 against a player at 15 is
        // open, while a mapped point of 0 is always locked.
        if (nMissionToMP > 0 && nMissionToMP <= Singleton<PlayerHelper>.InStance().nMaxActivePoint)
        {
            // Buying additionally requires nCanSale to be exactly 1; try-on only requires the item
            // to be open.
            if (m_CurAttire.nCanSale == 1)
                m_Button_Buy.GetComponent<BoxCollider>().enabled = true;
            else
                m_Button_Buy.GetComponent<BoxCollider>().enabled = false;

            m_Button_Buy.SetActive(false);
            m_Button_Buy.SetActive(true);

            m_Button_TryOn.GetComponent<BoxCollider>().enabled = true;
            m_Button_TryOn.SetActive(false);
            m_Button_TryOn.SetActive(true);

            // Composing requires the item to have a recipe and the player's active point to be at
            // least the MAKECLOTHING threshold.
            RecipeTle tempRecipe = Singleton<RecipeHelper>.InStance().FindRecipe(m_CurAttire.nRecipeID);
            if (tempRecipe == null)
             {
                m_Button_Compose.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                if (Singleton<PlayerHelper>.InStance().nMaxActivePoint < (int)LimitFunctionTipID.MAKECLOTHING)
                 {
                    m_Button_Compose.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    m_Button_Compose.GetComponent<BoxCollider>().enabled = true;
                }
            }

            m_Button_Compose.SetActive(false);
            m_Button_Compose.SetActive(true);

            m_Lock_Obj.SetActive(false);
        }
        else
        {
            m_Button_Buy.GetComponent<BoxCollider>().enabled = false;
            m_Button_Buy.SetActive(false);
            m_Button_Buy.SetActive(true);

            m_Button_TryOn.GetComponent<BoxCollider>().enabled = false;
            m_Button_TryOn.SetActive(false);
            m_Button_TryOn.SetActive(true);

            m_Button_Compose.GetComponent<BoxCollider>().enabled = false;
            m_Button_Compose.SetActive(false);
            m_Button_Compose.SetActive(true);

            m_Lock_Obj.SetActive(true);
        }

        // 设置角色等级
        for (int i = 0; i < m_Lv_List.Count; i++)
        {
            // nLv is 1-based: a level of 3 lights m_Lv_List[2]. A level of 0, or one beyond the
            // list, lights nothing.
            if (i + 1 == m_CurAttire.nLv)
            {
                m_Lv_List[i].SetActive(true);
            }
            else
            {
                m_Lv_List[i].SetActive(false);
            }
        }
        // 设置折扣
        if (AttireAbate.m_nAbate < 10)
        {
            // m_nAbate is read as tenths of the full price, so a value below 10 is a discount. For
            // example, 8 shows the numeral for eight followed by the discount suffix. Values
            // outside 1 to 9 give an empty numeral.
            m_AbateBG_Obj.SetActive(true);
            m_Label_Abate.text = ConvertNumToChinese(AttireAbate.m_nAbate);
            m_Label_Abate.text += "折";
        }
        else
        {
            m_AbateBG_Obj.SetActive(false);
            m_Label_Abate.text = string.Empty;
        }
    }

    /// <summary>
    /// Maps 1 to 9 to their single Chinese numeral; every other value returns an empty string.
    /// </summary>
    string ConvertNumToChinese(int nNum)
    {
        string strChinese = string.Empty;

        switch (nNum)
        {
            case 1: strChinese = "一"; break;
            case 2: strChinese = "二"; break;
            case 3: strChinese = "三"; break;
            case 4: strChinese = "四"; break;
            case 5: strChinese = "五"; break;
            case 6: strChinese = "六"; break;
            case 7: strChinese = "七"; break;
            case 8: strChinese = "八"; break;
            case 9: strChinese = "九"; break;
            default: break;
        }

        return strChinese;
    }

    /// <summary>
    /// Normalises the horizontal drag by screen height. For example, a 270-pixel leftward drag on a
    /// 1080-pixel-high screen adds -0.5.
    /// </summary>
    void DragEvent(Vector2 delta)
    {
        m_ftDragDistance += delta.x / Screen.height * 2;
    }

    /// <summary>
    /// On release, a leftward drag beyond 0.01 goes to the next page and a rightward one to the
    /// previous page. Resetting the drag to 0 makes Update glide again, including back to the
    /// current page when the turn is refused at the first or last page. A drag within ±0.01 is left
    /// as it is.
    /// </summary>
    void PressEvent(bool isDown)
    {
        if (isDown == false)
        {
            if (m_ftDragDistance < -0.01f)
            {
                m_ftDragDistance = 0.0f;
                PageNumAdd();
            }
            else if (m_ftDragDistance > 0.01f)
            {
                m_ftDragDistance = 0.0f;
                PageNumReduce();
            }
        }
    }

    /// <summary>
    /// At the last page the count and target stay the same, but the label refresh, HideAll and the
    /// hiding of the cover panels still run.
    /// </summary>
    void PageNumAdd()
     {
        if (m_nCurPageNum < m_nMaxPageNum)
         {
            m_nCurPageNum++;
            // Shifts the target one page width (1080 form pixels) left, matching the page spacing
            // used in Start.
            m_vDestPos.x -= 1080 * Param.m_ftFormPixelToWorld;
        }
        PageNumInfo pageinfo;
		pageinfo = new PageNumInfo();
        pageinfo.nCurPage = m_nCurPageNum;
        pageinfo.nMaxPage = m_nMaxPageNum;
        m_PageLabel.SendMessage("SetPage", pageinfo, SendMessageOptions.DontRequireReceiver);

        HideAll();
        
        Base.GetInit().GetWindow("Panel-Cover-Mission-3").SetActive(false);
        Base.GetInit().GetWindow("Panel-Cover-Achieve").SetActive(false);
        Base.GetInit().GetWindow("Panel-Cover-AttireMake").SetActive(false);
    }

    void PageNumReduce()
    {
        if (m_nCurPageNum > 1)
         {
            m_nCurPageNum--;
            // The mirror of PageNumAdd: the target moves one page width right.
            m_vDestPos.x += 1080 * Param.m_ftFormPixelToWorld;
        }
        PageNumInfo pageinfo;
		pageinfo = new PageNumInfo();
        pageinfo.nCurPage = m_nCurPageNum;
        pageinfo.nMaxPage = m_nMaxPageNum;
        m_PageLabel.SendMessage("SetPage", pageinfo, SendMessageOptions.DontRequireReceiver);

        HideAll();

        Base.GetInit().GetWindow("Panel-Cover-Mission-3").SetActive(false);
        Base.GetInit().GetWindow("Panel-Cover-Achieve").SetActive(false);
        Base.GetInit().GetWindow("Panel-Cover-AttireMake").SetActive(false);
    }

	/// <summary>
	/// Stores the VIP id used by the next purchase request, then runs the normal purchase.
	/// </summary>
	void VipBuy(int vipID)
	{
        m_vipID = vipID;
        Buy();
	}

    /// <summary>
    /// The price is nDbuyPrice scaled by m_nAbate / 10 and rounded up. For example, 99 at 8 becomes
    /// ceil(79.2) = 80. Currency type 1 is checked against money and type 2 against gems; any other
    /// type does nothing. When the player cannot afford it, the pay-tip window opens for the
    /// matching currency.
    /// </summary>
    void Buy()
    {
        Base.GetInit().GetWindow("Panel-Cover-Mission-3").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-Achieve").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        //附带兑换VIP的专属服装
        if (m_CurAttire.nDBuyMoneyType == 1)
        {
            // -- 招财 --
            if (Singleton<PlayerHelper>.InStance().GetMoney() < Mathf.Ceil(m_CurAttire.nDbuyPrice * (AttireAbate.m_nAbate / 10.0f)))
            {
                Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gold, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // The reply arrives asynchronously. On success the window shows the item received,
                // rebuilds the list, keeps the current page if it still exists, and refreshes the
                // badge for this part.
                Singleton<AttrireDepotHelper>.InStance().OnAskBuyCloth(m_CurAttire.nItemID, m_vipID, (JObject resp) =>
                    {
                        int nRes = (int)resp["result"];

                        if (nRes == (int)ERC.PURCHASE_SUCCESS)
                        {
                            int ClothID = (int)resp["cloth"];
                            
                            // 若有使用vip服装
                            if (m_vipID > 0)
                             {
                                // A successful purchase with a VIP id sets that gift's use field
                                // to 0 and clears the stored id.
                                Singleton<VipInfoHelper>.InStance().mVipGiftInfo[m_vipID].use = 0;
                                m_vipID = 0;
                            }
                            ItemDesc kItem = new ItemDesc();
                            kItem.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                            kItem.FillParam(ClothID, 1);
                            GameData.ShowItemGet(kItem);

                            RefreshData();
                            ResetPage(false);
                            RefreshCurPartNewItem();
                        }
                        else
                        {
                            // In this branch the stored VIP id is cleared on failure as well,
                            // before the error notice is shown.
                            m_vipID = 0;
                            GameData.ShowNotice(nRes);
                        }
                    });
            }
        }
        else if (m_CurAttire.nDBuyMoneyType == 2)
        {
            // -- 心之钻 --
            if (Singleton<PlayerHelper>.InStance().GetGem() < Mathf.Ceil(m_CurAttire.nDbuyPrice * (AttireAbate.m_nAbate / 10.0f)))
            {
                Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // Same request and success handling as the money branch, but without the VIP gift
                // bookkeeping.
                Singleton<AttrireDepotHelper>.InStance().OnAskBuyCloth(m_CurAttire.nItemID, m_vipID, (JObject resp) =>
                    {
                        int nRes = (int)resp["result"];

                        if (nRes == (int)ERC.PURCHASE_SUCCESS)
                        {
                            int ClothID = (int)resp["cloth"];
                           
                            ItemDesc kItem = new ItemDesc();
                            kItem.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                            kItem.FillParam(ClothID, 1);
                            GameData.ShowItemGet(kItem);

                            RefreshData();
                            ResetPage(false);
                            RefreshCurPartNewItem();
                        }
                        else
                        {
                            GameData.ShowNotice(nRes);
                        }
                    });
            }
        }
    }

    /// <summary>
    /// Hands the current item over to the compose panel and hides this window.
    /// </summary>
    void Compose()
    {
        Base.GetInit().GetWindow("Panel-DepotWindow").SetActive(false);
        Base.GetInit().GetWindow("Panel-ClothingCompose").SetActive(true);
        Base.GetInit().GetWindow("Panel-ClothingCompose").SendMessage("Reset", m_CurAttire, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-AttireMake").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }

	/// <summary>
	/// Outside the editor, try-on needs a VIP level of at least 4; below that a confirm window
	/// opens and the method returns. The preview avatar is built from this single item plus the
	/// player's current eyes, mouth and adornment.
	/// </summary>
	void TryOn()
	{
        if(Application.isEditor)
        {
        }
        else if (Singleton<PlayerHelper>.InStance().mVipLev < 4)
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50358), SendMessageOptions.DontRequireReceiver);
            return;
        }

        List<int> wearList = new List<int>();
        wearList.Add(m_CurAttire.nItemID);
        AvtData avtData = GameData.ConvertToAvtDataFromArray(wearList);
        avtData.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
        avtData.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth;
        avtData.nTattoo_ID = Singleton<PlayerHelper>.InStance().mAdorn;

        Base.GetInit().GetWindow("Panel-TryOnWindow").SetActive(true);
        // Existing attire is cleared before Reset, so the try-on window starts from the new avatar
        // data only.
        Base.GetInit().GetWindow("Panel-TryOnWindow").GetComponent<ClothingManager>().DeleteAttire(false);
        Base.GetInit().GetWindow("Panel-TryOnWindow").SendMessage("Reset", avtData, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-TryOnWindow").SendMessage("SetAttireID", m_CurAttire.nItemID, SendMessageOptions.DontRequireReceiver);
	}

    void OnEnable()
    {
        // Updates the countdown immediately and then every second. OnDisable cancels it, and the
        // two StatAgent calls are likewise paired.
        this.InvokeRepeating("ShowActivityCountDown", 0.0f, 1.0f);

        SmallLoading.GetInit().Close(E_CloseType.Full);
        
        StatAgent.EntryScene("Yichu");
    }

    void OnDisable()
    {
        //取消定时器
        this.CancelInvoke("ShowActivityCountDown");
        
        StatAgent.QuitScene("Yichu");
    }

    /// <summary>
    /// A discount activity takes priority over a make-clothing activity. The remaining time is
    /// measured against the local clock. With neither activity present, the label is cleared.
    /// </summary>
    void ShowActivityCountDown()
    {
        bool bIsActivity = false;
        string strActivityMessage = string.Empty;
        TimeSpan tsContenst = new TimeSpan();

        ActivityCtx CurActivity = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_ClothAgio);

        if (null == CurActivity)
        {
            ActivityCtx TempActivity = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_MakeCloth);
            if (null != TempActivity)
             {
                bIsActivity = true;
                strActivityMessage = "制作活动倒计时：";
                tsContenst = TempActivity.end.Subtract(System.DateTime.Now);
            }
        }
        else
        {
            bIsActivity = true;
            strActivityMessage = "打折活动倒计时：";
           
            //取得活动的结束时间
            tsContenst = CurActivity.end.Subtract(System.DateTime.Now);
        }
        
        // Colour tags in NGUI's bracket markup; [-] ends the current colour.
        const string strNumberColor = "[FF6D3B]";
        const string strLabelColor = "[3D2839]";
        const string strEndColor = "[-]";
        
        if (bIsActivity == false)
        {
            m_Label_Activity.text = string.Empty;
        }
        else
        {
            // Builds alternating runs of numbers and unit text. For example, 1 day 2 hours 3
            // minutes 4 seconds shows as 1, 2, 3 and 4 in the number colour, each followed by its
            // unit in the label colour.
            string strTemp = string.Empty;
            
            strTemp += strLabelColor;
            strTemp += strActivityMessage;
            strTemp += strEndColor;
            strTemp += strNumberColor;
            strTemp += string.Format("{0}", tsContenst.Days);
            strTemp += strEndColor;
            strTemp += strLabelColor;
            strTemp += "天";
            strTemp += strEndColor;
            strTemp += strNumberColor;
            strTemp += string.Format("{0}", tsContenst.Hours);
            strTemp += strEndColor;
            strTemp += strLabelColor;
            strTemp += "小时";
            strTemp += strEndColor;
            strTemp += strNumberColor;
            strTemp += string.Format("{0}", tsContenst.Minutes);
            strTemp += strEndColor;
            strTemp += strLabelColor;
            strTemp += "分";
            strTemp += strEndColor;
            strTemp += strNumberColor;
            strTemp += string.Format("{0}", tsContenst.Seconds);
            strTemp += strEndColor;
            strTemp += strLabelColor;
            strTemp += "秒";
            strTemp += strEndColor;
            m_Label_Activity.text = strTemp;
        }
    }

    /// <summary>
    /// Clears the selection, hides this window and opens the street panel and scene, passing 0 as
    /// the street's source.
    /// </summary>
    void ToMaterialStreet() {
        HideAll();
        gameObject.SetActive(false);
        Base.GetInit().GetWindow("Panel-Street").SetActive(true) ;
        Base.GetInit().GetWindow("Panel-Street").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Street").SendMessage("SetSource",0,SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetScene("Street-Scene").SetActive(true);
        Base.GetInit().GetScene("Street-Scene").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    void DepotToMaterialDepot()
     {
        Base.GetInit().GetWindow("Panel-DepotWindow").SetActive(false);
        Base.GetInit().GetWindow("Panel-Material-Depot").SetActive(true);
        Base.GetInit().GetWindow("Panel-Material-Depot").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The three filter handlers only change m_nItemType and rebuild the list for the current part.
    /// </summary>
    void ItemType_All()
     {
        m_nItemType = 0;
        Reset(AttireTle.EAvtPart.AVTMAX);
    }

    void ItemType_HasGet()
     {
        m_nItemType = 1;
        Reset(AttireTle.EAvtPart.AVTMAX);
    }

    void ItemType_NoGet()
     {
        m_nItemType = 2;
        Reset(AttireTle.EAvtPart.AVTMAX);
    }

    /// <summary>
    /// The active filter's button gets its collider disabled so it cannot be clicked again; the
    /// others are re-enabled and toggled to refresh them.
    /// </summary>
    void RefreshItemTypeButton()
     {
        for (int i = 0; i < m_ItemType_List.Count; i++)
         {
            if (m_nItemType == i)
             {
                m_ItemType_List[i].GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                m_ItemType_List[i].GetComponent<BoxCollider>().enabled = true;
            }
            m_ItemType_List[i].SetActive(false);
            m_ItemType_List[i].SetActive(true);
        }
    }

    void SetSource(int nSrc)
     {
        m_nSrc = nSrc;
    }

    /// <summary>
    /// Opens the loading overlay and leaves after 1.45 seconds.
    /// </summary>
    void Close()
     {
        SmallLoading.GetInit().Open(5.0f, true);
        this.Invoke("ToExit", 1.45f);
    }

    /// <summary>
    /// Source 2 returns to the world map and sends ChangeLevel. Source 3 reactivates the character
    /// and the clothing panel and closes the loading overlay. Any other source only hides this
    /// window.
    /// </summary>
    void ToExit()
     {
        HideAll();

        gameObject.SetActive(false);

        if (2 == m_nSrc)
         {
            //主界面返回
            Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

            ((MonoBehaviour)Base.GetInit()).SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);

            Base.GetInit().GetWindow("Panel-Cover-Achieve").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        }
        else if (3 == m_nSrc)
         {
            //从换装界面退出
            Base.GetInit().m_Girl.SetActive(true);
            Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(true);
            Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("BackingOut", SendMessageOptions.DontRequireReceiver);
            SmallLoading.GetInit().Close(E_CloseType.All);
            Base.GetInit().GetWindow("Panel-Cover-Mission-3").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        }
    }

    //折扣点击
    public UILabel m_Label_Activity;            // 折扣倒计时显示
    public GameObject m_AbateBG_Obj;
    public UILabel m_Label_Abate;
    /// <summary>
    /// Enabled by SelectOne and disabled by HideAll, so it can only be clicked while an item is
    /// selected.
    /// </summary>
    public UIButton vipAbateBtn;
    public GameObject vipAbateObj;
    /// <summary>
    /// Opens the VIP discount panel; the click argument is not used.
    /// </summary>
    void VIPAbateEvent(object obj)
    {
        vipAbateObj.SetActive(true);
    }
}
