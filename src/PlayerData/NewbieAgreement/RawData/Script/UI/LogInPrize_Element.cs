/*
 * Renders one day of the login prize calendar. SetData clears every icon, then shows the icon and
 * text for the prize type and writes the day number. It marks the entry matching mHasAttendToday
 * as selected, and shows a claimed badge or a missed badge from the attend helper's state.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogInPrize_Element : MonoBehaviour {

    public GameObject m_Get_Obj;
    public GameObject m_HasGet_Obj;
    public GameObject m_Miss_Obj;

    public GameObject m_Icon_Money;
    public GameObject m_Icon_Gem;
    public GameObject m_Icon_Material;
    public GameObject m_Icon_Attire;
    public GameObject m_Icon_Power;
    public GameObject m_Icon_PresentBox;

    public GameObject m_Label_Info;
    public GameObject m_Day_Obj;
    public GameObject m_Select_Obj;

    /// <summary>
    /// The day entry this element shows, replaced on each SetData call.
    /// </summary>
    DailyAttendPrize m_Data = new DailyAttendPrize();

    

    void SetData(DailyAttendPrize data)
    {
        m_Data = data;
        m_Icon_Money.SetActive(false);
        m_Icon_Gem.SetActive(false);
        m_Icon_Material.SetActive(false);
        m_Icon_Attire.SetActive(false);
        m_Icon_Power.SetActive(false);
        m_Icon_PresentBox.SetActive(false);
        m_Label_Info.GetComponent<UILabel>().text = string.Empty;
        // The prize is wrapped in an ItemDesc through FillParam(num, 1) so its values can be read
        // back with GetHLex and GetLLex.
        ItemDesc itemDesc = new ItemDesc();
        itemDesc.type = m_Data.type;
        itemDesc.FillParam(m_Data.num, 1);
        List<ItemDesc> itemList = new List<ItemDesc>();
        itemList.Add(itemDesc);
        if (itemList.Count == 0)
        {
        }
        else if (itemList.Count == 1)
        {
            ItemDesc curItem = itemList[0];
            // Money, gem and power show GetHLex as the amount. Material and attire use GetHLex as
            // the table ID and GetLLex as the count, and leave the icon and text empty when the ID
            // is not found.
            switch ((EGameItemType)curItem.type)
            {
                case EGameItemType.EITEM_TYPE_MONEY:
                    m_Icon_Money.SetActive(true);
                    m_Label_Info.GetComponent<UILabel>().text = "金币*";
                    m_Label_Info.GetComponent<UILabel>().text += string.Format("{0}", curItem.GetHLex());
                    break;
                case EGameItemType.EITEM_TYPE_GEM:
                    m_Icon_Gem.SetActive(true);
                    m_Label_Info.GetComponent<UILabel>().text = "宝石*";
                    m_Label_Info.GetComponent<UILabel>().text += string.Format("{0}", curItem.GetHLex());
                    break;
                case EGameItemType.EITEM_TYPE_MATERIAL:
                    MaterialTle materialTle = MaterialTleHelper.InStance().FindMaterialTle(curItem.GetHLex());
                    if (materialTle!=null)
                    {
                        m_Label_Info.GetComponent<UILabel>().text = string.Format("{0}*{1}", materialTle.strName, curItem.GetLLex());
                        m_Icon_Material.SetActive(true);
                        // The material icon is loaded by the table's nID, while the attire icon
                        // below uses nItemID. The texture is filled when its callback runs.
                        DownloadManager.GetInit().LoadTexture(materialTle.nID, delegate(Texture pic) {
                            m_Icon_Material.GetComponent<UITexture>().mainTexture = pic;
                        });
                    }
                    break;
                case EGameItemType.EITEM_TYPE_ATTIRE:
                    AttireTle attireTle = AttireTleHelper.InStance().FindAttireTle(curItem.GetHLex());
                    if (attireTle != null)
                    {
                        m_Label_Info.GetComponent<UILabel>().text = string.Format("{0}*{1}", attireTle.strName, curItem.GetLLex());
                        m_Icon_Attire.SetActive(true);
                        DownloadManager.GetInit().LoadTexture(attireTle.nItemID, delegate(Texture pic)
                        {
                            m_Icon_Attire.GetComponent<UITexture>().mainTexture = pic;
                        });
                    }
                    break;
                case EGameItemType.EITEM_TYPE_POWER:
                    m_Icon_Power.SetActive(true);
                    m_Label_Info.GetComponent<UILabel>().text = "体力*";
                    m_Label_Info.GetComponent<UILabel>().text += string.Format("{0}", curItem.GetHLex());
                    break;
                default:
                    break;
            }
        }
        else
        {
            m_Icon_PresentBox.SetActive(true);
            m_Label_Info.GetComponent<UILabel>().text = "新手大礼包";
        }

        string strText = string.Empty;
        strText += LanguageHelper.InStance().FindLanguage(50537);
        // days is shown plus one, so days 0 reads as day 1.
        strText += string.Format("{0}",(m_Data.days+1));
        strText += LanguageHelper.InStance().FindLanguage(50538);
        m_Day_Obj.GetComponent<UILabel>().text = strText;

        // The selection marker lights only on the entry whose days equals mHasAttendToday.
        if (DailyAttendHelper.InStance().mHasAttendToday == m_Data.days)
        {
            m_Select_Obj.SetActive(true);
        }
        else
        {
            m_Select_Obj.SetActive(false);
        }
        m_Get_Obj.SetActive(false);
        m_HasGet_Obj.SetActive(false);
        m_Miss_Obj.SetActive(false);
        // A result of 0 means not attended. Among those, days before mHasAttendToday get the
        // missed badge, and today and later days show no badge. Any nonzero result shows the
        // claimed badge.
        if (DailyAttendHelper.InStance().isDayAttend(m_Data.days) == 0)
        {
            // 0 没有签到要   1签到
            if (m_Data.days == DailyAttendHelper.InStance().mHasAttendToday)
            {
            }
            else if (m_Data.days < DailyAttendHelper.InStance().mHasAttendToday)
            {
                m_Miss_Obj.SetActive(true);
            }
            else
            { 

            }
        }
        else
        {
            m_HasGet_Obj.SetActive(true);
        }
    }
}
