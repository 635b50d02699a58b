/*
 * Shows a dialog when a level's requirement is not met. Reset stores the gem cost of a retry and
 * writes the level number and prompt. Continue checks the gem balance and either opens the pay tip
 * or closes the dialog. Break shows a loading overlay and, after a delay, removes the mission
 * panel and returns to the world map.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ScoreBreakWindow : MonoBehaviour
{
    private Int32 m_nGemCost = 0;
    public GameObject m_Info_Label;
    //******************************************************************************
    void Reset(Int32 nCost)
    {
        m_nGemCost = nCost;
        Int32 nLvID   = Base.GetInit().m_nTheme_Progress;

        String strInfo = string.Empty;
        // Progress is zero-based, so a progress of 0 reads as level 1.
        strInfo += string.Format("当前进行到第 {0} 关，\n", (nLvID + 1));
        // A cost of 0 uses the prompt without a price. Continue then passes the balance check for
        // any gem count that is not negative.
        if (m_nGemCost == 0)
        {
            strInfo += string.Format("没有达到过关要求，\n是否重试？");
            m_Info_Label.GetComponent<UILabel>().text = strInfo;
        }
        else
        {
            strInfo += string.Format("没有达到过关要求，\n是否要花费 {0} 宝石重试？", m_nGemCost);
            m_Info_Label.GetComponent<UILabel>().text = strInfo;
        }
    }
    //******************************************************************************
    void Continue()
    {
        if (Singleton<PlayerHelper>.InStance().GetGem() < m_nGemCost)
        {
            Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);
        }
    }
    //******************************************************************************
    public void Break()
    {
        SmallLoading.GetInit().Open(5.0f, true);
        // The scene switch runs 1.45 s later, within the 5 s the loading overlay is opened for.
        Invoke("ToWorldMap", 1.45f);
    }
    //******************************************************************************
    void ToWorldMap()
    {
        gameObject.SetActive(false);
        Base.GetInit().GetWindow("Panel-Mission").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Mission").SetActive(false);

        // The mission panel gets HideAll and is deactivated before it is deleted. The world map is
        // activated before it receives Reset, and the level change is sent last.
        Base.GetInit().DeleteWindow("Panel-Mission");

        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }
} 
