/*
 * Shows the ranking for the player's current mission as a scrolling list of pooled rows. Start
 * builds and numbers the row pool and wires the share button. Every enable resets the scroll
 * bounds, empties the list and posts a ranking request; the rows and the player's rank line fill
 * when the reply arrives. The player's rank is kept in curTaxis for the share text. Scroll bounds
 * go through SendMessage with DontRequireReceiver to any handler on this GameObject.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionTaxisWindow : MonoBehaviour
{
    #region Variable
    public GameObject m_Title_Label = null;
    public GameObject m_AinInfo_Label = null;
    public GameObject m_Label_MissionName = null;

    public GameObject m_Element_Prefab = null;
    public GameObject m_PosObj = null;
    public UIButton shareBtn;
	
    List<LadiesMissionScore> m_Data = new List<LadiesMissionScore>();
    List<GameObject> m_ElementList = new List<GameObject>();

    /// <summary>
    /// Multiplied by 0.001041667 before use: 570 becomes about 0.594, and 130 about 0.135 between
    /// rows.
    /// </summary>
    float m_ftLeft = -440;
    float m_ftTop = 570;
    float m_ftVSpace = 130;
    /// <summary>
    /// Pool size; ranking entries past 50 get no row.
    /// </summary>
    int m_nElementNum = 50;

    float m_ftMinTop = 0.0f;
    float m_ftMaxTop = 0.0f;
    float m_ftDest_Y = 0.0f;
    int m_nElementNumPerPage = 8;

    /// <summary>
    /// Player's rank from the last ranking reply, used by shareEvent. It is not cleared on enable,
    /// so a share before the new reply uses the previous value, or 0 if none has arrived.
    /// </summary>
    private int curTaxis;
    #endregion

    // Use this for initialization
    void Start()
    {
        float fLeft = m_ftLeft * 0.001041667f;
        float fTop = m_ftTop * 0.001041667f;
        float fVSpace = m_ftVSpace * 0.001041667f;

        m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f, 0.0f);

        m_ftMinTop = m_ftTop * 0.001041667f;
        SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
        m_ftDest_Y = m_ftTop * 0.001041667f;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);

        for (int i = 0; i < m_nElementNum; ++i)
        {
            GameObject go = (GameObject)Instantiate(m_Element_Prefab, new Vector3(fLeft, fTop, 0), Quaternion.identity);
            go.transform.parent = m_PosObj.transform;
            // Rows are numbered 1 to 50 by position, independent of the data later bound to them.
            go.SendMessage("SetIndex", (i + 1), SendMessageOptions.DontRequireReceiver);
            fTop -= fVSpace;
            m_ElementList.Add(go);
        }

        RefreshElement();

        // Wired once here rather than on every enable.
        shareBtn.SetClickEvent(new ClickEvent(shareEvent), string.Empty);
    }

    /// <summary>
    /// Builds the share text from localized pieces, the mission name and curTaxis; does nothing if
    /// the current point has no mission record.
    /// </summary>
    void shareEvent(object obj)
    {
        MissionHelper.MissionTle tle = Singleton<MissionHelper>.InStance().FindMissionTle(Singleton<PlayerHelper>.InStance().mPoint);

        if (tle != null)
        {
            string content = string.Empty;
            content += Singleton<LanguageHelper>.InStance().FindLanguage(50589);
            content += tle.mName;
            content += Singleton<LanguageHelper>.InStance().FindLanguage(50590);
            content += curTaxis;
            content += Singleton<LanguageHelper>.InStance().FindLanguage(50591);

            ShareManager.GetInit().Share(Singleton<LanguageHelper>.InStance().FindLanguage(50592), content, false, "http://www.game-studio.example");
        }
    }

    void OnEnable()
    {
        // Resets the container and scroll bounds on every enable, since the list may have been
        // scrolled the last time it was shown.
        m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f, 0.0f);

        m_ftMinTop = m_ftTop * 0.001041667f;
        SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
        m_ftDest_Y = m_ftTop * 0.001041667f;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);

        SendMessage("ResetForce", SendMessageOptions.DontRequireReceiver);

        // Clearing before refreshing hides every row until the reply arrives, so an earlier
        // ranking is not shown meanwhile.
        m_Data.Clear();

        RefreshElement();

        m_AinInfo_Label.GetComponent<UILabel>().text = string.Empty;

        {
            CSAskMissionRanking rk = new CSAskMissionRanking();
            rk.mission = Singleton<PlayerHelper>.InStance().mPoint;
            rk.uid = Singleton<PlayerHelper>.InStance().mUID;

            // Only result 2 is treated as a ranking reply; any other result goes to
            // GameData.ShowNotice and the list stays empty.
            UnityHttpHelper.InStance().Post(rk, 10000, (JObject resp) =>
            {
                int iResult = (int)resp["result"];
                if (iResult == 2)
                {
                    int iMySrank = (int)resp["srank"];

                    List<LadiesMissionScore> lcRank = new List<LadiesMissionScore>();
                    // Each element supplies uid, name and score, in the order the rows will show
                    // them.
                    JArray jsRanking = JArray.Parse(resp["ranking"].ToString());
                    for (int i = 0; i < jsRanking.Count; ++i)
                    {
                        LadiesMissionScore score = new LadiesMissionScore();
                        score.uid = (string)jsRanking[i]["uid"];
                        score.name = (string)jsRanking[i]["name"];
                        score.score = (int)jsRanking[i]["score"];
                        lcRank.Add(score);
                    }

                    // The rank line and curTaxis are updated just before the rows, within the same
                    // reply.
                    SetAinRank(iMySrank);
                    m_Data = lcRank;
                    RefreshElement();
                }
                else
                {
                    GameData.ShowNotice(iResult);
                }
            });
        }

        MissionHelper.MissionTle tle = Singleton<MissionHelper>.InStance().FindMissionTle(Singleton<PlayerHelper>.InStance().mPoint);
        if (null != tle)
        {
            // Shown as the mission ID, a dot, then the name.
            m_Label_MissionName.GetComponent<UILabel>().text = string.Format("{0}.{1}", tle.mMissionID, tle.mName);
        }
        else
        {
            m_Label_MissionName.GetComponent<UILabel>().text = string.Empty;
        }

        // The title label shows the player's name.
        m_Title_Label.GetComponent<UILabel>().text = Singleton<PlayerHelper>.InStance().mName;
    }

    /// <summary>
    /// A rank of 0 shows a separate localized message instead of a number; any other rank is
    /// wrapped in a localized prefix and suffix.
    /// </summary>
    void SetAinRank(int nRank)
    {
        curTaxis = nRank;
        if (nRank == 0)
        {
            m_AinInfo_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50593);
        }
        else
        {
            string strInfo = string.Empty;
            strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50594);
            strInfo += string.Format("{0}", nRank);
            strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50595);

            m_AinInfo_Label.GetComponent<UILabel>().text = strInfo;
        }
    }

    void RefreshElement()
    {
        // Example: 20 entries with 8 per page give 0.594 + 0.135 × 12 ≈ 2.219; 8 or fewer entries
        // clamp to the minimum, so the list cannot scroll.
        m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * ((float)m_Data.Count - (float)m_nElementNumPerPage);
        if (m_ftMaxTop < m_ftMinTop)
        {
            m_ftMaxTop = m_ftMinTop;
        }

        SendMessage("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);

        // Rows beyond the data are hidden rather than destroyed, so the pool is reused across
        // refreshes.
        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            if (i >= m_Data.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetData", m_Data[i], SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
