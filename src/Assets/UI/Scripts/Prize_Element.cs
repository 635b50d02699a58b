/*
 * Renders one prize-center entry and claims it. SetData turns a LaidesPrize record into three
 * labels: a localized origin name, an info line built from the origin-specific desc plus the item
 * list, and the time string. GetPrize posts the entry's flag, credits and shows the returned
 * items, removes the matching record from GameData.m_PrizeCenter and asks Panel-HuoDong to
 * refresh. Prize_Element_Event and Prize_Element_GetPrize sit on child widgets and forward clicks
 * to m_Root as SelectOne or GetPrize.
 */
using UnityEngine;
using System;
using Newtonsoft.Json.Linq;     // 使用【 JObject类 】需要引用该命名空间

public class Prize_Element : MonoBehaviour {

    public GameObject m_Label_State;
    public GameObject m_Name_Label;
    public GameObject m_Info_Label;
    public GameObject m_Time_Label;

    /// <summary>
    /// Last record passed to SetData; GetPrize sends its flag.
    /// </summary>
    private LaidesPrize m_Data = new LaidesPrize();


    // Use this for initialization
    void Start () {
        // The state label is one localized string set at start, the same for every record.
        m_Label_State.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50609);
    }
	
    // ========================================= 刷新 =========================================
    void SetData(LaidesPrize data)
    {
        // Replaces the stored record, so a later GetPrize claims this entry.
        m_Data = data;

        // ----- (1) 解析--time 第一行[Name] 第二行[Info] -----
        string strName = string.Empty;
        // The origin picks the name. Only the challenge, shop-sale and system origins add detail
        // from desc; the others leave info empty before the item list.
        string strInfo = string.Empty;


        // ----- 获取途径 -----
        switch ((EPrizeOrigin)m_Data.origin)
        {
            case EPrizeOrigin.EPRIZE_ORIGIN_CHALLENGE:
                {
                    strName = Singleton<LanguageHelper>.InStance().FindLanguage(50610);
                    // 解析具体文字
                    string[] strAttr = m_Data.desc.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50611);
                    // Empty fields are dropped before indexing, so desc "x,,y" splits to ["x","y"]
                    // and strAttr[1] is "y". desc needs at least two non-empty fields here.
                    strInfo += string.Format("{0}", strAttr[1]);
                    break;
                }
            case EPrizeOrigin.EPRIZE_ORIGIN_COMPETITION:
                {
                    strName = Singleton<LanguageHelper>.InStance().FindLanguage(50612);
                    break;
                }
            case EPrizeOrigin.EPRIZE_ORIGIN_CONTEST:
                {
                    strName = Singleton<LanguageHelper>.InStance().FindLanguage(50613);
                    break;
                }
            case EPrizeOrigin.EPRIZE_ORIGIN_FLASHING:
                {
                    strName = Singleton<LanguageHelper>.InStance().FindLanguage(50614);
                    break;
                }
            case EPrizeOrigin.EPRIZE_ORIGIN_SHOPSALE:
                {
                    strName = Singleton<LanguageHelper>.InStance().FindLanguage(50615);
                    // 解析具体文字
                    string[] strAttr = m_Data.desc.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // The first comma field is parsed as an attire id, and the info is added only
                    // if the attire table has that id.
                    int nAttireId = Convert.ToInt32(strAttr[0]);
                    AttireTle attireData = Singleton<AttireTleHelper>.InStance().FindAttireTle(nAttireId);
                    if (null != attireData)
                    {
                        strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50616);
                        strInfo += string.Format("{0}", attireData.strName);
                    }
                    break;
                }
            case EPrizeOrigin.EPRIZE_ORIGIN_SYSTEM:
                {
                    // System prizes show desc as it is, commas included.
                    strName = Singleton<LanguageHelper>.InStance().FindLanguage(50617);
                    // 解析具体文字
                    strInfo = m_Data.desc;
                    break;
                }
            default:
                {
                    break;
                }
        }
        // A comma always follows the origin text, even when that text is empty, before the items
        // are listed.
        strInfo += ",";

        // ----- 获取道具 -----
        for (int i = 0; i < m_Data.item.Count; ++i)
        {
            // Each item adds one phrase between two localized strings. GetHLex is used as a table
            // id for attire and material and printed directly for gem and money; GetLLex follows
            // the attire or material name.
            switch ((EGameItemType)m_Data.item[i].type)
            {
                case EGameItemType.EITEM_TYPE_ATTIRE:
                    {
                        AttireTle attireData = Singleton<AttireTleHelper>.InStance().FindAttireTle(m_Data.item[i].GetHLex());
                        // An unknown attire or material id, or an unknown item type, adds no text
                        // but still gets the separating comma.
                        if (null != attireData)
                        {
                            strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50618);
                            strInfo += string.Format("{0}{1}", attireData.strName, m_Data.item[i].GetLLex());
                            strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50619);
                        }
                        break;
                    }
                case EGameItemType.EITEM_TYPE_GEM:
                    {
                        strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50620);
                        strInfo += string.Format("{0}", m_Data.item[i].GetHLex());
                        strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50621);
                        break;
                    }
                case EGameItemType.EITEM_TYPE_MATERIAL:
                    {
                        MaterialTle material = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(m_Data.item[i].GetHLex());
                        if (null != material)
                        {
                            strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50622);
                            strInfo += string.Format("{0}{1}", material.strName, m_Data.item[i].GetLLex());
                            strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50623);
                        }
                        break;
                    }
                case EGameItemType.EITEM_TYPE_MONEY:
                    {
                        strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50624);
                        strInfo += string.Format("{0}", m_Data.item[i].GetHLex());
                        strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50625);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // Commas go between items only: origin text plus three items gives
            // "origin,item1,item2,item3" with no trailing comma.
            if (i < m_Data.item.Count - 1)
            {
                strInfo += ",";
            }
        }


        // ---------- (2) 刷新文字 ----------
        m_Name_Label.GetComponent<UILabel>().text = strName;
        m_Info_Label.GetComponent<UILabel>().text = strInfo;
        // The time label shows the record's time string unchanged.
        m_Time_Label.GetComponent<UILabel>().text = m_Data.time;
    }

    void SelectOne()
    {
    }

    void GetPrize()
    {
        // ----- 构建数据 -----
        CSAskGetPrize sendData = new CSAskGetPrize();
        sendData.uid  = Singleton<PlayerHelper>.InStance().mUID;
        // The server identifies the prize by the record's flag.
        sendData.flag = m_Data.flag;

        UnityHttpHelper.InStance().Post(sendData, 10000,
              (JObject resp) =>
              {
                  int result = (int)resp["result"];
                  if (result == 2)     // Success
                  {
                      // 服务器发回的ID
                      int nReceiveFlag = (int)resp["flag"];

                      // Each returned item is added to the player and shown one at a time, in the
                      // order the server lists them.
                      JArray itemArray = JArray.Parse(resp["items"].ToString());
                      for (int i = 0; i < itemArray.Count; ++i)
                      {
                          ItemDesc itemDesc = new ItemDesc();
                          itemDesc.type = (int)itemArray[i]["type"];
                          itemDesc.param = (int)itemArray[i]["param"];

                          // ----- 添加道具 -----
                          Singleton<PlayerHelper>.InStance().AddItem(itemDesc);

                          // ----- 显示道具 -----
                          GameData.ShowItemGet(itemDesc);
                      }

                      // Looks up the record by the flag the server echoes back. The loop keeps the
                      // last match, and only that one entry is removed.
                      int nIdx = -1;
                      for (int i = 0; i < GameData.m_PrizeCenter.Count; ++i)
                      {
                          if (nReceiveFlag == GameData.m_PrizeCenter[i].flag)
                          {
                              nIdx = i;
                          }
                      }

                      // When no record matches, nothing is removed, but the Panel-HuoDong refresh
                      // below still runs.
                      if (nIdx >= 0)
                      {
                          GameData.m_PrizeCenter.RemoveAt(nIdx);
                      }

                      // ---------- 刷新UI ----------
                      Base.GetInit().GetWindow("Panel-HuoDong").SendMessage("RefreshPrizeCenterUI", SendMessageOptions.DontRequireReceiver);
                  }
                  else if (result == 24)
                  {
                      // Result 24 gets its own localized confirm message instead of the generic
                      // notice.
                      Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
                      Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50626), SendMessageOptions.DontRequireReceiver);
                  }
                  else
                  {
                      // 根据服务器返回的错误码，弹出提示
                      GameData.ShowNotice(result);
                  }
              });
}
}

// ----- 【可滑动】时，SelectOne 回调需要如下写 -----
public class Prize_Element_Event : MonoBehaviour
{
    /// <summary>
    /// Object holding the Prize_Element methods; clicks are forwarded to it by method name.
    /// </summary>
    public GameObject m_Root;
    private GameObject m_UI;

    // ----- 事件回调 -----
    void OnClick()
    {
        // Reaches SelectOne on m_Root's components; DontRequireReceiver keeps the call silent if
        // no component has that method.
        m_Root.SendMessage("SelectOne", SendMessageOptions.DontRequireReceiver);
    }

    // ----- 【滑动】回调 -----
    void OnDrag(Vector2 delta)
    {
        // Drag and press only find and cache the object tagged "UI" on first use; nothing else is
        // done with it here.
        if (null == m_UI)
        {
            m_UI = GameObject.FindWithTag("UI");
        }
    }

    void OnPress(bool isDown)
    {
        if (null == m_UI)
        {
            m_UI = GameObject.FindWithTag("UI");
        }
    }
}

// ----- 【可滑动】时，GetPrize 回调需要如下写 -----
public class Prize_Element_GetPrize : MonoBehaviour
{
    public GameObject m_Root;
    private GameObject m_UI;

    // ----- 事件回调 -----
    void OnClick()
    {
        // Forwards to GetPrize on m_Root, which starts the claim request for that entry.
        m_Root.SendMessage("GetPrize", SendMessageOptions.DontRequireReceiver);
    }

    // ----- 【滑动】回调 -----
    void OnDrag(Vector2 delta)
    {
        // As in Prize_Element_Event, drag and press only look up and cache the object tagged "UI".
        if (null == m_UI)
        {
            m_UI = GameObject.FindWithTag("UI");
        }
    }

    void OnPress(bool isDown)
    {
        if (null == m_UI)
        {
            m_UI = GameObject.FindWithTag("UI");
        }
    }
}
