/*
 * Runs the constellation suit exchange window. On enable it starts a one-second countdown tick,
 * looks up the Aires activity record for its end time, asks AiresHelper to initialize, and draws
 * the slots and counters at once from whatever AiresHelper already holds. When the init reply
 * succeeds, RefreshElement runs again with the updated data. Each entry of m_ElementList receives
 * one AiresPrize through SendMessage("SetData"), and Constellation_Element calls RefreshElement
 * back after an exchange. Disabling stops the tick.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ConstellationWindow : MonoBehaviour
{
    public UILabel m_Label_Title;
    public UILabel m_Label_CountDown;
    public UILabel m_Label_Detail;
    public UILabel m_Label_GetMaterial;

    public UILabel m_Label_0;
    public UILabel m_Label_1;

    public List<GameObject> m_ElementList = new List<GameObject>();

    /// <summary>
    /// Holds the Aires activity record; only its end time is read, by ShowCountDown.
    /// </summary>
    ActivityCtx m_Data = new ActivityCtx();

    /// <summary>
    /// NGUI colour codes: [RRGGBB] opens a colour and [-] closes it, so every text run below is
    /// wrapped in one open/close pair.
    /// </summary>
    string m_strNormal = "[AC6546]";
    string m_strBlue = "[3CACA2]";
    string m_strEnd = "[-]";

    // Use this for initialization
    void Start ()
    {
        m_Label_Title.text = "星座套装兑换";

        string strInfo0 = string.Empty;
        strInfo0 += m_strNormal;
        strInfo0 += "做任务有几率获得";
        strInfo0 += m_strEnd;
        strInfo0 += m_strBlue;
        strInfo0 += "“星辰之光”";
        strInfo0 += m_strEnd;
        strInfo0 += m_strNormal;
        strInfo0 += "，收集一定数量后";
        strInfo0 += m_strEnd;
        strInfo0 += "\n";
        strInfo0 += m_strNormal;
        strInfo0 += "可以兑换下列套装";
        strInfo0 += m_strEnd;
        m_Label_0.text = strInfo0;

        m_Label_Detail.text = "活动详情";
        m_Label_GetMaterial.text = "去做任务获得>>";
    }

    void Update ()
    {
    }

    void OnEnable()
    {
        // First tick at 0 seconds, then one each second; OnDisable cancels by the same method
        // name, so re-enabling does not stack two ticks.
        InvokeRepeating("ShowCountDown", 0.0f, 1.0f);

        // FindActivity may return null; ShowCountDown then writes an empty countdown label instead
        // of failing.
        m_Data = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Aires);

        Singleton<AiresHelper>.InStance().OnAskAiresInitialize(
        delegate (JObject resp)
        {
            int nRet = int.Parse(resp["result"].ToString());
            if (Game.SUCCESS == nRet)
            {
                RefreshElement();
            }
        });

        // Draws right away from cached AiresHelper data so the window is not blank while the
        // request is pending; if the reply is not a success, this cached view stays.
        RefreshElement();
    }
    void OnDisable()
    {
        CancelInvoke("ShowCountDown");
    }

    void RefreshElement()
    {
        List<AiresPrize> elementAiresPrize = new List<AiresPrize>();
        // Copies the prizes into a local list; slots are filled in order, e.g. 3 prizes and 5
        // slots activates slots 0 to 2 with prizes 0 to 2 and hides slots 3 and 4, while prizes
        // beyond the slot count are not shown.
        for (int i = 0; i < Singleton<AiresHelper>.InStance().mAiresPrizes.Count; ++i)
        {
            elementAiresPrize.Add(Singleton<AiresHelper>.InStance().mAiresPrizes[i]);
        }

        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            if (i >= elementAiresPrize.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetData", elementAiresPrize[i], SendMessageOptions.DontRequireReceiver);
            }
        }

        string strInfo1 = string.Empty;

        // num stays 0 when the material lookup finds nothing, so the label reads zero.
        int num = 0;
        LadiesAsset LighetMaterial = Singleton<MaterialDepotHelper>.InStance().FindMaterial(Game.ConstellationLightID);
        if (LighetMaterial != null)
        {
            num = LighetMaterial.num; 
        }
        strInfo1 += m_strNormal;
        strInfo1 += "当前拥有“星辰之光”";
        strInfo1 += m_strEnd;
        strInfo1 += m_strBlue;
        strInfo1 += string.Format("{0}", num);
        strInfo1 += m_strEnd;
        strInfo1 += m_strNormal;
        strInfo1 += "个";
        strInfo1 += m_strEnd;
        strInfo1 += "\n";

        strInfo1 += m_strNormal;
        strInfo1 += "今日获得“星辰之光”";
        strInfo1 += m_strEnd;
        strInfo1 += m_strBlue;
        strInfo1 += string.Format("{0}", Singleton<AiresHelper>.InStance().mAiresLightToday);
        strInfo1 += m_strEnd;
        strInfo1 += m_strNormal;
        strInfo1 += "个";
        strInfo1 += m_strEnd;

        m_Label_1.text = strInfo1;
    }

    void ShowCountDown()
    {
        string strRet = string.Empty;
        if (null != m_Data)
        {
            // ts is end minus now; past the end its parts turn negative, e.g. ten seconds after
            // end gives Seconds of -10. Days is not capped, so 30 days 4 hours left shows 30 and
            // 4.
            TimeSpan ts = m_Data.end.Subtract(DateTime.Now);

            strRet += Singleton<LanguageHelper>.InStance().FindLanguage(50258);
            strRet += string.Format("{0}", ts.Days);
            strRet += Singleton<LanguageHelper>.InStance().FindLanguage(50259);
            strRet += string.Format("{0}", ts.Hours);
            strRet += Singleton<LanguageHelper>.InStance().FindLanguage(50260);
            strRet += string.Format("{0}", ts.Minutes);
            strRet += Singleton<LanguageHelper>.InStance().FindLanguage(50261);
            strRet += string.Format("{0}", ts.Seconds);
            strRet += Singleton<LanguageHelper>.InStance().FindLanguage(50262);
        }

        m_Label_CountDown.text = strRet;
    }

    void Close()
    {
        // Hiding first triggers OnDisable, which cancels the countdown before the window is
        // deleted.
        Base.GetInit().GetWindow("Panel-ConstellationWindow").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-ConstellationWindow");
    }

    void ShowDetailWindow()
    {
        // Only activates the detail panel, which fills in its own text in its OnEnable.
        Base.GetInit().GetWindow("Panel-ConstellationDetail").SetActive(true);
    }
}
