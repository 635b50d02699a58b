/*
 * Shows one item as a card. SetData fills the name label, level marker, background and icon from
 * the item type, loading icon textures through DownloadManager. Update shows the card's content
 * only while its world y is between -0.8 and 0.8: it reloads the content on entry and unloads the
 * texture on exit, so textures stay loaded only for cards inside the band. A press held 0.5 s
 * without dragging opens the attire info window; PressEvent and DragEvent are fed by
 * LuckyRoll_Element_Event. SelectOne and SetSelectSign link the card to a LuckyRoll_Preview for
 * selection marking.
 */
using UnityEngine;
using System.Collections.Generic;

public class LuckyRoll_Element : MonoBehaviour
{
    public GameObject m_Select_Sign;
    public bool m_bShowNum;

    public GameObject m_Root_Obj;

    public GameObject m_Icon_Attire;
    public GameObject m_Icon_Material;
    public GameObject m_Icon_Power;
    public GameObject m_Icon_Money;
    public GameObject m_Icon_Gem;

    public GameObject m_Label_Name;

    /// <summary>
    /// Kept so Update can re-run SetData with the same item when the card moves back into the band.
    /// </summary>
    private ItemDesc m_Data = new ItemDesc();
    public List<GameObject> m_Lv_List = new List<GameObject>();
    public List<GameObject> m_BG_List = new List<GameObject>();

    /// <summary>
    /// Cached in Start; until then the visibility check in Update is skipped.
    /// </summary>
    Transform selfTran;
    /// <summary>
    /// Flips only when the card crosses the band edges, so each crossing causes one load or one
    /// unload.
    /// </summary>
    bool isShow = false;
    /// <summary>
    /// Texture id of the last loaded icon, passed to UnLoadTexture when the card leaves the band.
    /// </summary>
    int curItemID = 0;
	// Use this for initialization
	void Start ()
    {
        selfTran = transform;
    }
    /// <summary>
    /// Time of the current press, or -1 when no long press is pending.
    /// </summary>
    private float m_ftPressTime = -1f;
	// Update is called once per frame
	void Update ()
    {
        //一定范围才显示图片
        if (selfTran)
        {
            // The band is in world units and exclusive at both ends: a card at y 0.5 is shown, but
            // one at 0.9 or -0.8 is not.
            if (selfTran.position.y < 0.8f && selfTran.position.y > -0.8f)
            {
                if (isShow == false)
                {
                    isShow = true;
                    SetData(m_Data);
                }
            }
            else
            {
                if (isShow == true)
                {
                    isShow = false;
                    DownloadManager.GetInit().UnLoadTexture(curItemID);
                }
            }
        }
      
        ShowAttireInfo();
    }

    void ShowAttireInfo()
    {
        if (m_ftPressTime < 0)
        {
            return;
        }
        // Example: a press at 10.0 s opens the window on the first frame after 10.5 s. Resetting
        // to -1 first makes it open once per press.
        if (m_ftPressTime + 0.5f < Time.time)
        {
            m_ftPressTime = -1f;
            

            Base.GetInit().GetWindow("Panel-AttireInfo").SetActive(true);
            Base.GetInit().GetWindow("Panel-AttireInfo").GetComponent<AttireInfoWindow>().Reset(m_Data.GetHLex());
        }
    }

    /// <summary>
    /// Always clears all visuals first. While the card is outside the band it stops there, so cards
    /// spawned off-band stay blank until Update calls this again. m_BG_List needs at least one
    /// entry.
    /// </summary>
    public void SetData(ItemDesc item)
    {
        m_Data = item;
        m_Label_Name.GetComponent<UILabel>().text = string.Empty;
        
        for (int i = 0; i < m_Lv_List.Count; i++)
        {
            m_Lv_List[i].SetActive(false);
        }
        for (int i = 0; i < m_BG_List.Count; i++)
        {
            m_BG_List[i].SetActive(false);
        }
        m_BG_List[0].SetActive(true);

        m_Icon_Attire.GetComponent<UITexture>().mainTexture = null;
        m_Icon_Attire.SetActive(false);

        m_Icon_Material.GetComponent<UITexture>().mainTexture = null;
        m_Icon_Material.SetActive(false);

        m_Icon_Power.SetActive(false);

        m_Icon_Money.SetActive(false);

        m_Icon_Gem.SetActive(false);

        if(isShow == false)
        {
            return;
        }

        switch ((EGameItemType)m_Data.type)
        {
            case EGameItemType.EITEM_TYPE_MONEY:
                m_Icon_Money.SetActive(true);
                // Money, gem and power show a language string followed by GetHLex.
                m_Label_Name.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50117);
                m_Label_Name.GetComponent<UILabel>().text += string.Format("{0}", m_Data.GetHLex());
                break;
            case EGameItemType.EITEM_TYPE_GEM:
                m_Icon_Gem.SetActive(true);
                m_Label_Name.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50118);
                m_Label_Name.GetComponent<UILabel>().text += string.Format("{0}", m_Data.GetHLex());
                break;
            case EGameItemType.EITEM_TYPE_MATERIAL:
                {
                    MaterialTle tTle = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(m_Data.GetHLex());
                    if (null != tTle)
                    {
                        m_Label_Name.GetComponent<UILabel>().text = string.Format("{0}", tTle.strName);
                        m_Icon_Material.SetActive(true);
                        // A material stores its nID here, whereas an attire stores nItemID;
                        // whichever was loaded last is the one unloaded.
                        curItemID = tTle.nID;
                        // The callback may run later and sets the texture whenever it arrives.
                        DownloadManager.GetInit().LoadTexture(tTle.nID, delegate(Texture pic)
                        {
                            m_Icon_Material.GetComponent<UITexture>().mainTexture = pic;
                        });
                    }
                }
                break;
            case EGameItemType.EITEM_TYPE_ATTIRE:
                 {
                     AttireTle tTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(m_Data.GetHLex());
                     if (null != tTle)
                     {
                         if (m_bShowNum)
                         {
                             m_Label_Name.GetComponent<UILabel>().text = string.Format("{0}*{1}", tTle.strName, m_Data.GetLLex());
                         }
                         else
                         {
                             m_Label_Name.GetComponent<UILabel>().text = string.Format("{0}", tTle.strName);
                         }

                         // Only the entry at index nLv-1 stays active, so nLv 3 shows m_Lv_List[2]
                         // and m_BG_List[2]. A level outside the lists hides every background,
                         // including the default one set above.
                         for (int i = 0; i < m_Lv_List.Count; i++)
                         {
                             if (i+1 == tTle.nLv)
                             {
                                 m_Lv_List[i].SetActive(true);
                             }
                             else
                             {
                                 m_Lv_List[i].SetActive(false);
                             }
                         }
                       
                         for (int i = 0; i < m_BG_List.Count; i++)
                         {
                             if (i+1 == tTle.nLv)
                             {
                                 m_BG_List[i].SetActive(true);
                             }
                             else
                             {
                                 m_BG_List[i].SetActive(false);
                             }
                         }

                         m_Icon_Attire.SetActive(true);
                          curItemID = tTle.nItemID;
                         DownloadManager.GetInit().LoadTexture(tTle.nItemID, delegate(Texture pic)
                         {
                             m_Icon_Attire.GetComponent<UITexture>().mainTexture = pic;
                         });
                     }
                 }
                break;
            case EGameItemType.EITEM_TYPE_POWER:
                m_Icon_Power.SetActive(true);
                m_Label_Name.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50119);
                m_Label_Name.GetComponent<UILabel>().text += string.Format("{0}", m_Data.GetHLex());
                break;
            default:
                break;
        }
    }

    void SelectOne()
    {
        if (null != m_Root_Obj)
        {
            // Does nothing without m_Root_Obj; otherwise passes GetHLex to the LuckyRoll_Preview
            // on it.
            m_Root_Obj.GetComponent<LuckyRoll_Preview>().SelectOne(m_Data.GetHLex());
        }
    }

    public void SetSelectSign(int nID)
    {
        // The mark shows only when nID equals this card's GetHLex.
        m_Select_Sign.SetActive(false);

        if (nID == m_Data.GetHLex())
        {
            m_Select_Sign.SetActive(true);
        }
    }

    /// <summary>
    /// Press-down starts the long-press timer and release cancels it, so only a hold checked in
    /// ShowAttireInfo opens the window.
    /// </summary>
    public void PressEvent(bool isDown)
    {
        if (isDown)
        {
            m_ftPressTime = Time.time;
        }
        else
        {
            m_ftPressTime = -1;
        }
    }
    /// <summary>
    /// A drag cancels a pending long press, so scrolling after a press does not open the info
    /// window.
    /// </summary>
    public void DragEvent()
    {
        m_ftPressTime = -1;
    }
}
