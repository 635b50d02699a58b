/*
 * Fills one failure-tip slot with either the mission's hint text or an offer to unlock it, then
 * handles clicks on that offer. Reset takes a mission ID and picks its data by m_eType. Free hints
 * are unlocked by a local PlayerPrefs flag. Gold and gem hints depend on the player's stored tip
 * status for that mission. Reset leaves m_bHasBuy true for an unlocked slot, and OnClick does
 * nothing on such a slot. Otherwise OnClick either sets the free flag and asks the fail-tip window
 * to reset, or opens the cost panel for gold or gem.
 */
using UnityEngine;

public class FailTip_Element : MonoBehaviour
{
    public EUI_Type m_eType = EUI_Type.FailTip_Free;
    public GameObject m_Label_Text;

    /// <summary>
    /// Mission whose tip this slot shows; set by Reset and read again by OnClick.
    /// </summary>
    private int m_nMissionID;
    /// <summary>
    /// True once the hint for this slot is unlocked; OnClick ignores clicks while it is set.
    /// </summary>
    private bool m_bHasBuy = false;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void Reset(int nID)
    {
        m_nMissionID = nID;

        // The label is cleared first, so an unknown mission ID or an unhandled type leaves the
        // slot blank.
        m_Label_Text.GetComponent<UILabel>().text = string.Empty;

        MissionHelper.MissionTle curMissiontle = Singleton<MissionHelper>.InStance().FindMissionTle(m_nMissionID);
        if (null == curMissiontle)
        {
            return;
        }

        bool bHasTip = true;
        string sNoTip = string.Empty;
        string sTip = string.Empty;

        switch (m_eType)
        {
            case EUI_Type.FailTip_Free:
                // The offer text uses NGUI colour tags, [RRGGBB] to open and [-] to close, around
                // two language-table entries.
                sNoTip = "[FF6D3B]" + Singleton<LanguageHelper>.InStance().FindLanguage(50083) + "[-]" + "[3D2839]" + Singleton<LanguageHelper>.InStance().FindLanguage(50084) + "[-]";
                AdviseHelper.AdviseCtx tAdviseCtx = Singleton<AdviseHelper>.InStance().FindAdvise(m_nMissionID);
                if (null != tAdviseCtx)
                {
                    // If no advice row exists for the mission, sTip stays empty, and an unlocked
                    // slot then shows a blank label.
                    sTip = string.Format("{0}{1}{2}", "[3D2839]", tAdviseCtx.adFree, "[-]");
                }

                // The free unlock is kept per mission on the device, for example mission 12 uses
                // the key "12free". GetInt returns 0 for a missing key, so the hint starts locked.
                string sFreeKey = string.Format("{0}free", m_nMissionID);
                int nKeyValue = PlayerPrefs.GetInt(sFreeKey);
                if(0 == nKeyValue)
                {
                    bHasTip = false;
                }
                else
                {
                    bHasTip = true;
                }
                break;
            case EUI_Type.FailTip_Gold:
                sNoTip = "[FF7F34]" + Singleton<LanguageHelper>.InStance().FindLanguage(50085) + "[-]" + "[3D2839]" + Singleton<LanguageHelper>.InStance().FindLanguage(50086) + "\n" + Singleton<LanguageHelper>.InStance().FindLanguage(50087) + "[-]";
                AdviseHelper.AdviseCtx tAdviseCtx_1 = Singleton<AdviseHelper>.InStance().FindAdvise(m_nMissionID);
                if (null != tAdviseCtx_1)
                {
                    sTip = string.Format("{0}{1}{2}", "[3D2839]", tAdviseCtx_1.adGold, "[-]");
                }

                // Gold and gem unlocks come from the player's mission tip status; a missing record
                // counts as locked.
                MissionTipStatus tMissionTipStatus_gold = Singleton<PlayerMissionHelper>.InStance().FindMapMissionTipStatus(m_nMissionID);
                if(null == tMissionTipStatus_gold)
                {
                    bHasTip = false;
                }
                else
                {
                    if (0 == tMissionTipStatus_gold.goldAd)
                    {
                        bHasTip = false;
                    }
                    else
                    {
                        bHasTip = true;
                    }
                }
                break;
            case EUI_Type.FailTip_Gem:
                sNoTip = "[48B4D7]" + Singleton<LanguageHelper>.InStance().FindLanguage(50088) + "[-]" + "[3D2839]" + Singleton<LanguageHelper>.InStance().FindLanguage(50089) + "\n" + Singleton<LanguageHelper>.InStance().FindLanguage(50090) + "[-]";
                AdviseHelper.AdviseCtx tAdviseCtx_2 = Singleton<AdviseHelper>.InStance().FindAdvise(m_nMissionID);
                if (null != tAdviseCtx_2)
                {
                    sTip = string.Format("{0}{1}{2}", "[3D2839]", tAdviseCtx_2.adGem, "[-]");
                }

                MissionTipStatus tMissionTipStatus_diamond = Singleton<PlayerMissionHelper>.InStance().FindMapMissionTipStatus(m_nMissionID);
                if (null == tMissionTipStatus_diamond)
                {
                    bHasTip = false;
                }
                else
                {
                    if(0 == tMissionTipStatus_diamond.gemAd)
                    {
                        bHasTip = false;
                    }
                    else
                    {
                        bHasTip = true;
                    }
                }
                break;
            default:
                // Any other type returns with the label empty and m_bHasBuy left as it was.
                return;
        }

        if(true == bHasTip)
        {
            m_Label_Text.GetComponent<UILabel>().text = sTip;
            m_bHasBuy = true;
        }
        else
        {
            m_Label_Text.GetComponent<UILabel>().text = sNoTip;
            m_bHasBuy = false;
        }
    }

    void OnClick()
    {
        if(true == m_bHasBuy)
        {
            return;
        }

        // The mission is checked again so a click on a slot whose Reset found no mission does
        // nothing.
        MissionHelper.MissionTle curMissiontle = Singleton<MissionHelper>.InStance().FindMissionTle(m_nMissionID);
        if (null == curMissiontle)
        {
            return;
        }

        switch (m_eType)
        {
            case EUI_Type.FailTip_Free:
                string sFreeKey = string.Format("{0}free", m_nMissionID);
                // Writing 1 makes the next Reset for this mission read the free hint as unlocked;
                // Save writes it to disk at once.
                PlayerPrefs.SetInt(sFreeKey, 1);
                PlayerPrefs.Save();
                Base.GetInit().GetWindow("Panel-FailTipWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                break;
            case EUI_Type.FailTip_Gold:
            case EUI_Type.FailTip_Gem:
                Base.GetInit().GetWindow("Panel-FailTipCost").SetActive(true);
                // The cost panel gets m_eType, so it can tell a gold request from a gem request.
                Base.GetInit().GetWindow("Panel-FailTipCost").SendMessage("Reset", m_eType, SendMessageOptions.DontRequireReceiver);
                break;
            default:
                break;
        }

    }
}
