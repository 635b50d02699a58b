/*
 * Shows one suit achievement. SetData fills the reward icon and text, the collection progress bar
 * and a state label from a SuitHornor entry and the player's status for it. ShowElement and
 * HideElement toggle the suit model on this object through the m_bCreateSuit flag, so a repeated
 * call does nothing; Close hides the model whatever the flag holds. GetPrize claims the reward
 * only when the suit is fully collected and unclaimed, then refreshes the window on success.
 * ShowDetail opens the detail panel for this entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuitAchieve_Element : MonoBehaviour
{
    public GameObject m_Label_Tip_0;
    public GameObject m_Label_Tip_1;
    public GameObject m_Icon_Gold;
    public GameObject m_Icon_Gem;
    public GameObject m_Icon_Material;
    public GameObject m_Icon_Attire;
    public GameObject m_Label_Name;
    public GameObject m_Label_Info;
    public GameObject m_Label_Progress;
    public GameObject m_ProgressBar_FG;
    public GameObject m_Label_State;
    public GameObject m_Sign_Tip;
    public List<GameObject> m_Lv_List = new List<GameObject>();

    void Start()
    {
        m_Label_Tip_0.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50235);
        m_Label_Tip_1.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50236);
    }

    /// <summary>
    /// Replaced on every SetData call; GetPrize, ShowElement and ShowDetail all read the entry set
    /// last.
    /// </summary>
    private SuitHornor m_Data = new SuitHornor();
    void SetData(SuitHornor data)
    {
        m_Data = data;
        m_Icon_Gold.SetActive(false);
        m_Icon_Gem.SetActive(false);
        m_Icon_Material.SetActive(false);
        m_Icon_Attire.SetActive(false);
        // Level markers are cleared for every type; only the attire branch can turn one back on.
        for (int i = 0; i < m_Lv_List.Count; ++i)
        {
            m_Lv_List[i].SetActive(false);
        }
        m_Label_Name.GetComponent<UILabel>().text = m_Data.name;
        string m_LabelName = string.Empty;

        switch ((EGameItemType)m_Data.type)
        {
            case EGameItemType.EITEM_TYPE_MONEY:
                // For money and gems p1 is the amount. For materials and attire, p1 is the table
                // id and p2 is the count shown.
                m_LabelName = string.Format("{0} {1}", m_Data.p1, LanguageHelper.InStance().FindLanguage(50237));
                m_Icon_Gold.SetActive(true);
                break;
            case EGameItemType.EITEM_TYPE_GEM:
                m_LabelName = string.Format("{0} {1}", m_Data.p1, LanguageHelper.InStance().FindLanguage(50238));
                m_Icon_Gem.SetActive(true);
                break;
            case EGameItemType.EITEM_TYPE_MATERIAL:
                {
                    MaterialTle tle = MaterialTleHelper.InStance().FindMaterialTle(m_Data.p1);
                    if (null != tle)
                    {
                        m_LabelName = string.Format("{0} {1} {2}", tle.strName, m_Data.p2, LanguageHelper.InStance().FindLanguage(50239));
                    }
                    m_Icon_Material.SetActive(true);
                    DownloadManager.GetInit().LoadTexture(m_Data.p1, pic => { m_Icon_Material.GetComponent<UITexture>().mainTexture = pic; });
                }
                break;
            case EGameItemType.EITEM_TYPE_ATTIRE:
                {
                    AttireTle tle = AttireTleHelper.InStance().FindAttireTle(m_Data.p1);
                    if (null != tle)
                    {
                        m_LabelName = string.Format("{0} {1} {2}", tle.strName, m_Data.p2, LanguageHelper.InStance().FindLanguage(50240));
                        for (int i = 0; i < m_Lv_List.Count; ++i)
                        {
                            // The marker at index i is lit when i+1 equals the attire's level, so
                            // level 3 lights the third marker. A level outside the list lights
                            // none.
                            if (i + 1 == tle.nLv)
                            {
                                m_Lv_List[i].SetActive(true);
                            }
                            else
                            {
                                m_Lv_List[i].SetActive(false);
                            }
                        }
                    }
                    m_Icon_Attire.SetActive(true);
                    DownloadManager.GetInit().LoadTexture(m_Data.p1, pic => { m_Icon_Attire.GetComponent<UITexture>().mainTexture = pic; });
                }
                break;
            default:
                break;
        }
        m_Label_Info.GetComponent<UILabel>().text = m_LabelName;

        SuitHornorHelper.LadiesAchieveSuitStatusExt m_Ext = SuitHornorHelper.InStance().FindLadiesSuitHornor(m_Data.id);
        // Compares the number of pieces the player has collected with the number of pieces in the
        // suit definition.
        m_Label_Progress.GetComponent<UILabel>().text = string.Format("{0}/{1}", m_Ext.collect.Count, m_Data.ctx.Count);

        // Example: 3 of 5 collected gives 0.6 and a bar width of 130 (0.6 × 218 = 130.8,
        // truncated). Below 0.001, meaning nothing collected, the bar is hidden instead.
        float ftPer = (float)m_Ext.collect.Count / (float)m_Data.ctx.Count;
        ftPer = Mathf.Clamp(ftPer, 0.0f, 1.0f);
        if (ftPer < 0.001f)
        {
            m_ProgressBar_FG.SetActive(false);
        }
        else
        {
            m_ProgressBar_FG.SetActive(true);
            m_ProgressBar_FG.GetComponent<UISprite>().width = (int)(ftPer * 218.0f);
        }

        m_Sign_Tip.SetActive(false);
        // There are three states: incomplete; complete with prize 0, which is claimable and shows
        // the tip sign; and complete with a nonzero prize. The bracketed hex codes are NGUI color
        // tags, and [-] closes each one.
        if (m_Ext.collect.Count < m_Data.ctx.Count)
        {
            m_Label_State.GetComponent<UILabel>().text = string.Format("{0}{1}{2}", "[3D2839]", LanguageHelper.InStance().FindLanguage(50241), "[-]");
        }
        else if (0 == m_Ext.prize)
        {
            m_Label_State.GetComponent<UILabel>().text = string.Format("{0}{1}{2}", "[FF6D3B]", LanguageHelper.InStance().FindLanguage(50242), "[-]");
            m_Sign_Tip.SetActive(true);
        }
        else
        {
            m_Label_State.GetComponent<UILabel>().text = string.Format("{0}{1}{2}", "[48B4D7]", LanguageHelper.InStance().FindLanguage(50243), "[-]");
        }
    }

    private bool m_bCreateSuit = false;
    void HideElement()
    {
        // ShowElement sets the flag and HideElement and Close clear it, so the suit is never built
        // twice or hidden twice in a row.
        if (!m_bCreateSuit)
            return;
        m_bCreateSuit = false;
        SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
    }

    void ShowElement()
    {
        if (m_bCreateSuit)
            return;
        m_bCreateSuit = true;
        // Copies the suit's piece ids and converts them to avatar data, which Reset and then
        // ShowGirl apply on other components of this object.
        List<int> m_Array = new List<int>();
        for (int i = 0; i < m_Data.ctx.Count; ++i)
        {
            m_Array.Add(m_Data.ctx[i]);
        }
        AvtData m_AvtData = GameData.ConvertToAvtDataFromArray(m_Array);
        SendMessage("Reset", m_AvtData, SendMessageOptions.DontRequireReceiver);
        SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);
    }

    void Close()
    {
        m_bCreateSuit = false;
        SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
    }

    void GetPrize()
    {
        // These are the same completeness and prize checks that the state label uses, so clicks on
        // incomplete or already claimed suits send no request.
        SuitHornorHelper.LadiesAchieveSuitStatusExt m_Ext = SuitHornorHelper.InStance().FindLadiesSuitHornor(m_Data.id);
        if (m_Ext.collect.Count < m_Data.ctx.Count)
        {
            return;
        }
        if (0 != m_Ext.prize)
        {
            return;
        }
        SuitHornorHelper.InStance().OnAskSuitHornorPrize(m_Data.id, resp =>
        {
            // A result of 2 counts as success: the returned item is shown and the window reruns
            // RefreshElement, which calls SetData again to update the states. Any other result
            // goes to ShowNotice.
            int nResult = (int)resp["result"];
            if (2 == nResult)
            {
                GameData.ShowItemGet(new ItemDesc() { param = (int)resp["item"]["param"], type = (int)resp["item"]["type"] });
                Base.GetInit().GetWindow("Panel-SuitAchieveWindow").SendMessage("RefreshElement", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                GameData.ShowNotice(nResult);
            }
        });
    }

    /// <summary>
    /// Opens the detail panel with this element's entry and advances the suit achievement cover.
    /// </summary>
    void ShowDetail()
    {
        Base.GetInit().GetWindow("Panel-SuitDetail").SetActive(true);
        Base.GetInit().GetWindow("Panel-SuitDetail").SendMessage("Reset", m_Data, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-SuitAchieve").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }
}
