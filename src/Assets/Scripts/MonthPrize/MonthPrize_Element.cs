/*
 * Displays one day of the monthly sign-in grid and claims today's reward when tapped. SetData,
 * sent by the window, stores the entry and shows the icon and text for its reward type. It then
 * sets the claim status and today highlight from MonthlyAttendHelper's mToday and mFlag.
 * SelectOne, reached through MonthPrize_Element_Event, calls MonthPrize_Attend only for today's
 * cell while mFlag is 1. A successful response shows the rewards and makes the window resend data
 * to every cell.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class MonthPrize_Element : MonoBehaviour
{
    /// <summary>
    /// Replaced on each SetData; SelectOne compares its days with today.
    /// </summary>
    private LadiesMonthlyAttendCtx m_Data = new LadiesMonthlyAttendCtx();

    public GameObject m_Gem_Obj;            //宝石
    public GameObject m_Money_Obj;          //通宝
    public GameObject m_Star_Obj;           //星星
    public GameObject m_Attire_Obj;         //服装
    public GameObject m_Material_Obj;       //食材

    /// <summary>
    /// Entry i marks attire level i + 1.
    /// </summary>
    public List<GameObject> m_Lv_List = new List<GameObject>();                //等级底框列表
    //-------------------------------
    public GameObject m_HasGet_Obj;       //状态-已领取
    public GameObject m_Miss_Obj;         //状态-未领取
    public GameObject m_ReAttend_Obj;     //状态-未签到
    public GameObject m_Get_Obj;          //状态-领取现
    //-------------------------------
    public GameObject m_Label_Index;     //多少天
    public GameObject m_Label_Info;      //商品说明
    public GameObject m_Label_ReAttend;  //补充签到
    //-------------------------------
    public GameObject m_BG_Normal;        //背景
    public GameObject m_BG_Today;         //背景

    public UILabel m_Label_Day;           //标签
    private GameObject m_GameData;

    private void SetData(LadiesMonthlyAttendCtx data)
    {
        m_Data = data;

        // Every icon, level frame and label is reset first because cells are reused on each
        // refresh.
        m_Gem_Obj.SetActive(false);
        m_Money_Obj.SetActive(false);
        m_Star_Obj.SetActive(false);
        m_Attire_Obj.SetActive(false);
        m_Material_Obj.SetActive(false);

        for (int i = 0; i < m_Lv_List.Count; ++i)
        {
            m_Lv_List[i].SetActive(false);
        }

        m_Label_Info.GetComponent<UILabel>().text = string.Empty;
        m_Label_ReAttend.GetComponent<UILabel>().text = string.Empty;

        // Reward types not handled below leave every icon hidden and the info text empty.
        switch ((EGameItemType)m_Data.ptype)
        {
            case EGameItemType.EITEM_TYPE_MONEY:                  //神经元
                {
                    m_Money_Obj.SetActive(true);
                    m_Label_Info.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50163);
                    // The text is language entry 50163 followed by the amount, e.g. param 500
                    // appends "500".
                    m_Label_Info.GetComponent<UILabel>().text += string.Format("{0}", m_Data.param);
                }
                break;
            case EGameItemType.EITEM_TYPE_GEM:                    //钻石
                {
                    m_Gem_Obj.SetActive(true);
                    m_Label_Info.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50164);
                    m_Label_Info.GetComponent<UILabel>().text += string.Format("{0}", m_Data.param);
                }
                break;

            case EGameItemType.EITEM_TYPE_MATERIAL:              //食材
                {
                    m_Material_Obj.SetActive(true);
                    // The texture loads asynchronously by param, and the callback may set it after
                    // SetData has returned.
                    DownloadManager.GetInit().LoadTexture(m_Data.param, pic => { m_Material_Obj.GetComponent<UITexture>().mainTexture = pic; });
                    MaterialTle tmpMaterial = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(m_Data.param);
                    if (tmpMaterial == null)
                    {
                        // Without a material template SetData returns here, so the status markers,
                        // today background and day label keep their values from the previous call.
                        return;
                    }
                    // Shows name and count, e.g. param1 3 gives "name*3".
                    m_Label_Info.GetComponent<UILabel>().text = String.Format("{0}*{1}", tmpMaterial.strName, m_Data.param1);
                }
                break;

            case EGameItemType.EITEM_TYPE_ATTIRE:                //时装
                {
                    if (null == m_GameData)
                    {
                        // The GameData object is found by tag once and then kept.
                        m_GameData = GameObject.FindWithTag("GameData");
                    }
                    m_Attire_Obj.SetActive(true);
                    DownloadManager.GetInit().LoadTexture(m_Data.param, pic => { m_Attire_Obj.GetComponent<UITexture>().mainTexture = pic; });
                    AttireTle tmpAttire = Singleton<AttireTleHelper>.InStance().FindAttireTle(m_Data.param);
                    if (tmpAttire == null)
                    {
                        // As with materials, a missing attire template returns before the status
                        // and day label are updated.
                        return;
                    }
                    m_Label_Info.GetComponent<UILabel>().text = String.Format("{0}*{1}", tmpAttire.strName, m_Data.param1);

                    for (int i = 0; i < m_Lv_List.Count; ++i)
                    {
                        // Example: nLv 2 turns on m_Lv_List[1] only; a level outside 1 to Count
                        // shows no frame.
                        if (i + 1 == tmpAttire.nLv)
                        {
                            m_Lv_List[i].SetActive(true);
                        }
                        else
                        {
                            m_Lv_List[i].SetActive(false);
                        }
                    }
                }
                break;

            default:
                break;
        }
        //--------------------------------
        m_HasGet_Obj.SetActive(false);
        m_Miss_Obj.SetActive(false);
        m_ReAttend_Obj.SetActive(false);
        m_Get_Obj.SetActive(false);

        // For today, mFlag 0 shows collected, 1 shows the claim button, and any other value shows
        // no marker.
        if (m_Data.days == Singleton<MonthlyAttendHelper>.InStance().mToday)
        {
            if (Singleton<MonthlyAttendHelper>.InStance().mFlag == 0)
            {
                m_HasGet_Obj.SetActive(true);
            }
            else if (Singleton<MonthlyAttendHelper>.InStance().mFlag == 1)
            {
                m_Get_Obj.SetActive(true);
            }
        }
        else if (m_Data.days < Singleton<MonthlyAttendHelper>.InStance().mToday)
        {
            m_HasGet_Obj.SetActive(true);
        }

        //--------------------------------
        m_BG_Today.SetActive(false);
        if (Singleton<MonthlyAttendHelper>.InStance().mToday == m_Data.days)
        {
            m_BG_Today.SetActive(true);
        }
        //--------------------------------
        m_Label_Day.text = "第";
        // Example: days 7 gives "第7天".
        m_Label_Day.text += m_Data.days;
        m_Label_Day.text += "天";
    }

    //-------------------------------
    private void SelectOne()
    {
        // Taps on other days, or on today while mFlag is not 1, do nothing.
        if (m_Data.days == Singleton<MonthlyAttendHelper>.InStance().mToday)//今日签到
        {
            if (Singleton<MonthlyAttendHelper>.InStance().mFlag == 1) //已签到领取
            {
                MonthPrize_Attend();
            }
        }
    }

    //----------------------------
    private void MonthPrize_Attend()
    {
        Singleton<MonthlyAttendHelper>.InStance().OnAskAttendMonthyPrize(resp =>
        {
            // The result code is read from the JSON response and compared with the success value.
            int ret = (int)resp["result"];
            if (ret == (int)EMonthlyAttendResultErr.EMONTHLY_ATTEND_RESULT_SUCCESS)
            {
                // The reward item's type and param come from the response and are shown as one
                // item.
                int tmpType = (int)resp["item"]["type"];
                int tmpParam = (int)resp["item"]["param"];
                GameData.ShowItemGet(new ItemDesc() { type = tmpType, param = tmpParam });

                // The vipgem amount is shown as a second item, a gem filled through
                // FillParam(tmpVip, 0).
                int tmpVip = (int)resp["vipgem"];
                ItemDesc tmpVipItem = new ItemDesc();
                tmpVipItem.type = (int)EGameItemType.EITEM_TYPE_GEM;
                tmpVipItem.FillParam(tmpVip, 0);
                GameData.ShowItemGet(tmpVipItem);
                // The window reruns RefreshElement, which resends SetData to every visible cell.
                Base.GetInit().GetWindow("Panel-MonthPrizeWindow").SendMessage("RefreshElement", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // Any other result code goes to ShowNotice.
                GameData.ShowNotice(ret);
            }
        });

    }
}
