/*
 * Shows received items one at a time from a queue. Add appends an entry, and NextOne drops the
 * head and either shows the next entry or sends ScaleEnd once the queue is empty. ShowItemInfo
 * always renders the head entry. It first clears every icon, level marker and clothing piece, then
 * fills the icon and localized text for that entry's type. For attire it sends LoadClothingRes,
 * and SetClothingResource lays out the front and back pieces it receives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;


public class GetItemWindow : MonoBehaviour
{
    /// <summary>
    /// Gold is fixed at 1, so the later values run 2 to 6. A default Item_Get has eType 0, which
    /// matches no branch in ShowItemInfo, so it only clears the display.
    /// </summary>
    public enum EItemType
    {
        Gold = 1,
        Gem,
        Materials,
        Attire,
        Power,
        MaxPower,
    }
    /// <summary>
    /// One queued entry. nID is a table ID for materials and attire, and nNum is the count written
    /// into the text.
    /// </summary>
    public struct Item_Get
    {
        public EItemType eType;
        public int nID;
        public int nNum;
    }
    public GameObject m_Label_Title;
    public GameObject m_IconObj_Material;
    public GameObject m_IconObj_Gold;
    public GameObject m_IconObj_Gem;
    public GameObject m_IconObj_Power;
    /// <summary>
    /// Clothing instances created by SetClothingResource. This window destroys them before
    /// replacing them and when the next item is shown.
    /// </summary>
    private GameObject m_Clothing_Obj_Front;
    private GameObject m_Clothing_Obj_Back;
    public GameObject m_Attire_Point;
    public GameObject m_InfoLabel;      //信息框
    public GameObject m_Scale_Obj;
    /// <summary>
    /// Pending items; index 0 is the one currently on screen.
    /// </summary>
    private List<Item_Get> m_DataList = new List<Item_Get>();
    /// <summary>
    /// Time.time of the last display. Starting at -3600 means the first call is never throttled.
    /// </summary>
    private float m_ftLastShowTime = -3600;
    /// <summary>
    /// Level markers for attire. Marker i is lit only when the attire's nLv equals i+1.
    /// </summary>
    public List<GameObject> m_Lv_List = new List<GameObject>();
	// Use this for initialization
	void Start () {
        m_Label_Title.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50525);
	}
    private void Add(Item_Get newOne)
    {
        // ShowItemInfo renders m_DataList[0], so adding while another item is queued re-renders
        // that head item rather than the new one.
        m_DataList.Add(newOne);
        ShowItemInfo();
    }
    private void NextOne()
    {
        if (m_DataList.Count > 0)
        {
            // The guard makes a call on an empty queue harmless; it still ends up sending
            // ScaleEnd.
            m_DataList.RemoveAt(0);
        }
        if (m_DataList.Count == 0)
        {
            // SendMessage reaches every component on this GameObject, and DontRequireReceiver
            // makes it a no-op when none handles ScaleEnd.
            this.SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            ShowItemInfo();
        }
    }
    void ShowItemInfo()
    {
        if (m_DataList.Count == 0)
        {
            return;
        }
        // Throttle: a call within 0.2 s of the last display returns with no change and leaves the
        // head queued for a later call. Shown at 10.0, a call at 10.15 is ignored and one at 10.25
        // proceeds.
        if (m_ftLastShowTime + 0.2f > Time.time)
        {
            return;
        }
        m_ftLastShowTime = Time.time;
        // Deactivating and then reactivating restarts whatever the scale object does on enable,
        // once per displayed item.
        m_Scale_Obj.SetActive(false);
        m_Scale_Obj.SetActive(true);        
        Item_Get newOne = m_DataList[0];
        // Clearing everything first ensures only the current type's icon, text and markers remain
        // visible.
        DeleteAttire_HD();
        m_IconObj_Material.GetComponent<UITexture>().mainTexture = null;
        m_IconObj_Gold.SetActive(false);
        m_IconObj_Gem.SetActive(false);
        m_IconObj_Power.SetActive(false);
        for (int i = 0; i < m_Lv_List.Count; ++i)
        {
            m_Lv_List[i].SetActive(false);
        }
        if (newOne.eType == EItemType.Materials)                        //材料
        {
            // The texture arrives through a callback. Until it does, the material icon stays empty
            // because its texture was nulled above.
            DownloadManager.GetInit().LoadTexture(newOne.nID, delegate(Texture pic) {
                m_IconObj_Material.GetComponent<UITexture>().mainTexture = pic;
            });
            MaterialTle materialTle = MaterialTleHelper.InStance().FindMaterialTle(newOne.nID);
            // An unknown material ID leaves the info text empty but the icon request still goes
            // out.
            if (materialTle != null)
            {
                string strText = string.Empty;
                strText += LanguageHelper.InStance().FindLanguage(50526);
                strText += "\n";
                strText += string.Format("{0} {1} ", materialTle.strName, newOne.nNum);
                strText += LanguageHelper.InStance().FindLanguage(50527);
                m_InfoLabel.GetComponent<UILabel>().text = strText;
            }
            else
            {
                m_InfoLabel.GetComponent<UILabel>().text = string.Empty;
            }
        }
        else if (newOne.eType == EItemType.Attire)                      //衣服
        {
            // Clothing loading is handed to components on this object by message; the resulting
            // layout is done in SetClothingResource.
            this.SendMessage("LoadClothingRes", newOne.nID, SendMessageOptions.DontRequireReceiver);
            AttireTle attireTle = AttireTleHelper.InStance().FindAttireTle(newOne.nID);
            if (attireTle != null)
            {
                string strText = string.Empty;
                strText += LanguageHelper.InStance().FindLanguage(50528);
                strText += "\n";
                strText += string.Format("{0} {1} ", attireTle.strName, newOne.nNum);
                strText += LanguageHelper.InStance().FindLanguage(50529);
                m_InfoLabel.GetComponent<UILabel>().text = strText;

                // nLv is unsigned, hence the cast of i+1. With nLv 3 only m_Lv_List[2] is lit, and
                // nLv 0 or a value past the list lights none.
                for (int i = 0; i < m_Lv_List.Count; ++i)
                {
                    if (((uint)i+1) == attireTle.nLv)
                    {
                        m_Lv_List[i].SetActive(true);
                    }
                    else
                    {
                        m_Lv_List[i].SetActive(false);
                    }
                }
            }
            else
            {
                m_InfoLabel.GetComponent<UILabel>().text = string.Empty;
            }
        }
        else if (newOne.eType == EItemType.Gold)                        //金币
        {
            m_IconObj_Gold.SetActive(true);
            string strText = string.Empty;
            strText += LanguageHelper.InStance().FindLanguage(50530);
            strText += "\n";
            strText += string.Format("{0} ", newOne.nNum);
            strText += LanguageHelper.InStance().FindLanguage(50531);
            m_InfoLabel.GetComponent<UILabel>().text = strText;
        }
        else if (newOne.eType == EItemType.Gem)                         //礼券
        {
            m_IconObj_Gem.SetActive(true);
            string strText = string.Empty;
            strText += LanguageHelper.InStance().FindLanguage(50532);
            strText += "\n";
            strText += string.Format("{0} ", newOne.nNum);
            strText += LanguageHelper.InStance().FindLanguage(50533);
            m_InfoLabel.GetComponent<UILabel>().text = strText;
        }
        else if (newOne.eType == EItemType.Power)                       //体力
        {
            m_IconObj_Power.SetActive(true);
            string strText = string.Empty;
            strText += LanguageHelper.InStance().FindLanguage(50534);
            strText += "\n";
            strText += string.Format("{0} ", newOne.nNum);
            strText += LanguageHelper.InStance().FindLanguage(50535);
            m_InfoLabel.GetComponent<UILabel>().text = strText;
        }
        else if (newOne.eType == EItemType.MaxPower)                       //体力
        {
            // MaxPower reuses the power icon but writes a single line, with no newline and no
            // trailing text.
            m_IconObj_Power.SetActive(true);
            string strText = string.Empty;
            strText += LanguageHelper.InStance().FindLanguage(50536);
            strText += string.Format("{0}", newOne.nNum);
            m_InfoLabel.GetComponent<UILabel>().text = strText;
        }
    }
    /// <summary>
    /// Destroys both clothing instances and nulls the references so later null checks see them as
    /// gone; Unity performs the Destroy at the end of the frame.
    /// </summary>
    void DeleteAttire_HD()
    {
        if (null != m_Clothing_Obj_Front)
        {
            UnityEngine.Object.Destroy(m_Clothing_Obj_Front);
            m_Clothing_Obj_Front = null;
        }
        if (null != m_Clothing_Obj_Back)
        {
            UnityEngine.Object.Destroy(m_Clothing_Obj_Back);
            m_Clothing_Obj_Back = null;
        }
    }
    /// <summary>
    /// Places up to two clothing pieces. It takes the union bounding box of both offsets, skipping
    /// any with non-positive width or height, and shrinks uniformly so neither side exceeds 400 px.
    /// It then centers that box on m_Attire_Point and puts each piece at its offset from the box's
    /// top-left corner.
    /// </summary>
    void SetClothingResource(ClothingResInfo info)
    {
        if (null != m_Clothing_Obj_Front)
        {
            UnityEngine.Object.Destroy(m_Clothing_Obj_Front);
            m_Clothing_Obj_Front = null;
        }
        if (null != m_Clothing_Obj_Back)
        {
            UnityEngine.Object.Destroy(m_Clothing_Obj_Back);
            m_Clothing_Obj_Back = null;
        }
        UnityEngine.Object prefab_0 = info.prefab_0;
        UnityEngine.Object prefab_1 = info.prefab_1;
        ClothingOffset offset_0 = info.offset_0;
        ClothingOffset offset_1 = info.offset_1;

        float fScale = 1.0f;
        int nLeft = int.MaxValue;
        int nTop = int.MaxValue;
        int nRight = 0;
        int nBottom = 0;

        int nPW = 0;
        int nPH = 0;

        // Example: offset_0 is (left 10, top 20, 500x300) and offset_1 is (left 50, top 0,
        // 200x600). The box becomes left 10, top 0, right 510, bottom 600.
        if (offset_0.nWidth > 0 && offset_0.nHeight > 0)
        {
            if (nLeft > offset_0.nLeft)
            {
                nLeft = offset_0.nLeft;
            }
            if (nTop > offset_0.nTop)
            {
                nTop = offset_0.nTop;
            }
            if (nRight < (offset_0.nLeft + offset_0.nWidth))
            {
                nRight = offset_0.nLeft + offset_0.nWidth;
            }
            if (nBottom < (offset_0.nTop + offset_0.nHeight))
            {
                nBottom = offset_0.nTop + offset_0.nHeight;
            }
        }
        if (offset_1.nWidth > 0 && offset_1.nHeight > 0)
        {
            if (nLeft > offset_1.nLeft)
            {
                nLeft = offset_1.nLeft;
            }
            if (nTop > offset_1.nTop)
            {
                nTop = offset_1.nTop;
            }
            if (nRight < (offset_1.nLeft + offset_1.nWidth))
            {
                nRight = offset_1.nLeft + offset_1.nWidth;
            }
            if (nBottom < (offset_1.nTop + offset_1.nHeight))
            {
                nBottom = offset_1.nTop + offset_1.nHeight;
            }
        }


        // With that box, nPW is 500 and nPH is 600. The scale can only shrink: 400/500 gives 0.8,
        // then 400/600 ≈ 0.667 replaces it as the smaller factor.
        nPW = nRight - nLeft;
        nPH = nBottom - nTop;
        if (nPW > 400 && (fScale > (400f / nPW)))
        {
            fScale = (400f / nPW);
        }
        if (nPH > 400 && (fScale > (400f / nPH)))
        {
            fScale = (400f / nPH); ;
        }


        Vector3 orgPos = m_Attire_Point.transform.position;

        // Pixels become world units at 1/960 per pixel. The origin moves left and up by half the
        // scaled box, so the box's center lands on the attire point; for example 500*0.8*0.5/960 ≈
        // 0.208 to the left.
        orgPos.x -= (nPW*fScale*0.5f)*(1/960f);
        orgPos.y += (nPH*fScale*0.5f)*(1/960f);

        if (null != prefab_0)
        {
            Vector3 pos = orgPos;
            pos.x += ((offset_0.nLeft - nLeft) * fScale)*(1/960f);
            // y is subtracted because pixel offsets grow downward while world y grows upward.
            pos.y -= ((offset_0.nTop - nTop) * fScale)*(1/960f);
            m_Clothing_Obj_Front = GameObject.Instantiate(prefab_0, pos, Quaternion.identity) as GameObject;
            // The displayed size in pixels is the offset size times the shared scale, truncated to
            // int.
            m_Clothing_Obj_Front.GetComponent<UITexture>().width = (int)(offset_0.nWidth * fScale);
            m_Clothing_Obj_Front.GetComponent<UITexture>().height = (int)(offset_0.nHeight * fScale);
            // The parent is assigned after instantiating at a world position; Unity keeps the
            // world position when transform.parent is set.
            m_Clothing_Obj_Front.transform.parent = m_Attire_Point.transform;
        }
        if (null != prefab_1)
        {
            Vector3 pos = orgPos;
            pos.x += ((offset_1.nLeft - nLeft) * fScale)*(1/960f);
            pos.y -= ((offset_1.nTop - nTop) * fScale)*(1/960f);
            m_Clothing_Obj_Back = GameObject.Instantiate(prefab_1, pos, Quaternion.identity) as GameObject;
            m_Clothing_Obj_Back.GetComponent<UITexture>().width = (int)(offset_1.nWidth * fScale);
            m_Clothing_Obj_Back.GetComponent<UITexture>().height = (int)(offset_1.nHeight * fScale);
            m_Clothing_Obj_Back.transform.parent = m_Attire_Point.transform;
        }
    }
}
