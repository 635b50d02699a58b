/*
 * Drives the prize screen between 1v1 rounds and the search for the next opponent. Reset shows the
 * win count, records a stage statistic and fills the prize elements. GetPlayer opens a search that
 * Update_GetPlayer turns into OnAskSearchHeartMatch requests, sent one at a time and at least two
 * seconds apart. The search ends with a confirm dialog if a single reply takes over 15 s or the
 * whole search passes 40 s; a code-2 reply builds the match data and opens the match-found window.
 */
using System.Collections.Generic;
using UnityEngine;

using Newtonsoft.Json.Linq;

public class OneVsOne_Prize : MonoBehaviour
{
    public GameObject m_Label_Title;
    public GameObject m_Win_Obj;

    #region 全局
    /// <summary>
    /// Attempt counter sent with each search request; GetPlayer resets it to 0, so the first
    /// request sends 1.
    /// </summary>
    int m_nTime = 0;
    /// <summary>
    /// True when a new request may be sent; it is cleared while one is pending and after the search
    /// ends.
    /// </summary>
    bool m_bCanRequest = false;
    public List<GameObject> m_ElementList = new List<GameObject>();
    #endregion

    #region 匹配对象
    /// <summary>
    /// Time.time when the search began, used for the 40 s limit.
    /// </summary>
    float m_ftGetPlayer_StartTime = -3600.0f;
    /// <summary>
    /// Time.time of the pending request, or -1 when none is pending; a positive value makes Update
    /// only wait for the reply.
    /// </summary>
    float m_ftRequestTime = -1.0f;
    /// <summary>
    /// Delay before the next request. Each send sets it to 2 s, and it counts down only while no
    /// request is pending; its starting -1 lets the very first request go out at once.
    /// </summary>
    float m_ftWaitTime = -1.0f;
    #endregion

    #region 引擎事件
    void Start()
    {
        m_Label_Title.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50187);
    }

    void Update()
    {
        Update_GetPlayer();
    }
    void Update_GetPlayer()
    {
        // While a reply is pending nothing else runs; after 15 s without one, the search is
        // abandoned and the 50188 message is shown.
        if (m_ftRequestTime > 0.0f)
        {
            if (m_ftRequestTime + 15.0f < Time.time)
            {
                Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(false);
                Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", LanguageHelper.InStance().FindLanguage(50188), SendMessageOptions.DontRequireReceiver);

                m_ftRequestTime = -1.0f;
                m_bCanRequest = false;
            }

            return;
        }

        if (m_bCanRequest)
        {
            // nothing
        }
        else
        {
            return;
        }

        // The overall limit is checked only between requests. For example, a search started at
        // t=100 ends at the first idle frame after t=140.
        if (m_ftGetPlayer_StartTime + 40.0f < Time.time)
        {
            Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(false);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", LanguageHelper.InStance().FindLanguage(50188), SendMessageOptions.DontRequireReceiver);

            m_ftRequestTime = -1.0f;
            m_bCanRequest = false;

            return;
        }

        m_ftWaitTime -= Time.deltaTime;
        if (m_ftWaitTime > 0.0f)
        {
            return;
        }

        GetPlayer_Repeat();
    }
    #endregion

    #region 静态事件处理
    // 当前是赢的第几轮
    void Reset()
    {
        m_Win_Obj.GetComponent<UISprite>().spriteName = string.Format("num-{0}", HeartArenaHelper.InStance().mWins);

        // 1v1 阶段计数
        switch (HeartArenaHelper.InStance().mWins)
        {
            // Win counts 0–9 map to statistic events 19–28 (wins + 19); any other count sends
            // none.
            case 0: StatAgent.onEvent(19.ToString()); break;
            case 1: StatAgent.onEvent(20.ToString()); break;
            case 2: StatAgent.onEvent(21.ToString()); break;
            case 3: StatAgent.onEvent(22.ToString()); break;
            case 4: StatAgent.onEvent(23.ToString()); break;
            case 5: StatAgent.onEvent(24.ToString()); break;
            case 6: StatAgent.onEvent(25.ToString()); break;
            case 7: StatAgent.onEvent(26.ToString()); break;
            case 8: StatAgent.onEvent(27.ToString()); break;
            case 9: StatAgent.onEvent(28.ToString()); break;
            default: break;
        }

        // Gems and clothes fill elements by the same index, so element i shows gem i and cloth i.
        // m_ElementList must hold at least as many entries as the longer list.
        for (int i = 0; i < HeartArenaHelper.InStance().mPrizeGem.Count; i++)
        {
            m_ElementList[i].SendMessage("SetGem", HeartArenaHelper.InStance().mPrizeGem[i], SendMessageOptions.DontRequireReceiver);
        }
        for (int i = 0; i < HeartArenaHelper.InStance().mPrizeCloth.Count; i++)
        {
            m_ElementList[i].SendMessage("SetAttire", HeartArenaHelper.InStance().mPrizeCloth[i], SendMessageOptions.DontRequireReceiver);
        }
    }
    void SetMatchData(SCRetSearchHeartMatch data)
    {
        Base.GetInit().GetWindow("Panel-1v1-MatchOK").SetActive(true);
        Base.GetInit().GetWindow("Panel-1v1-MatchOK").SendMessage("Reset", data, SendMessageOptions.DontRequireReceiver);
    }
    // 打开退出到 1v1 再次确认
    void Exit_Confirm()
    {
        Base.GetInit().GetWindow("Panel-1v1-Exit").SetActive(true);
        Base.GetInit().GetWindow("Panel-1v1-Exit").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }
    void Open_RefreshCost()
    {
        Base.GetInit().GetWindow("Panel-1v1-RefreshCost").SetActive(true);
        Base.GetInit().GetWindow("Panel-1v1-RefreshCost").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }
    // 获取匹配对象
    void GetPlayer()
    {
        // Frees loaded clothing asset bundles, then resets the timers and attempt count, allows an
        // immediate request and shows loading mode 1.
        ClothingResManager.GetInit().ClearAllAssetBundle(true);

        m_ftGetPlayer_StartTime = Time.time;
        m_ftRequestTime = -1.0f;
        m_bCanRequest = true;
        m_nTime = 0;

        Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-LoadingWindow").SendMessage("Reset", 1, SendMessageOptions.DontRequireReceiver);
    }
    // 尝试获取匹配对象
    void GetPlayer_Repeat()
    {
        // Arms the 2 s gap and marks the request as pending before sending, so Update waits for
        // this reply.
        m_ftWaitTime = 2.0f;
        m_bCanRequest = false;
        m_ftRequestTime = Time.time;
        m_nTime++;
        HeartArenaHelper.InStance().OnAskSearchHeartMatch(m_nTime,
            (JObject resp) =>
            {
                int nTemp = (int)resp["result"];
                // Code 2 carries the opponent. The cloths array is parsed to ints and passed
                // through GameData.AttireID_Taxis before the match-found window gets it, then the
                // search stops.
                if (2 == nTemp)
                {
                    string match = (string)resp["match"];
                    string uid = (string)resp["uid"];
                    string name = (string)resp["name"];
                    int score = (int)resp["score"];
                    int themeid = (int)resp["themeid"];
                    string theme = (string)resp["theme"];
                    string str = string.Format("1v1 接受到比赛数据 {0}  {1}  {2}  {3}  {4}  {5}", nTemp, match, uid, name, score, theme);
                    Debug.Log(str);

                    List<int> _Test = new List<int>();
                    JArray jArray = JArray.Parse(resp["cloths"].ToString());
                    for (int j = 0; j < jArray.Count; j++)
                    {
                        int nTemp1 = int.Parse(jArray[j].ToString());
                        _Test.Add(nTemp1);
                    }
                    SCRetSearchHeartMatch data = new SCRetSearchHeartMatch()
                    {
                        match = match,
                        uid = uid,
                        name = name,
                        score = score,
                        themeid = themeid,
                        theme = theme,
                        cloths = GameData.AttireID_Taxis(_Test)
                    };
                    SetMatchData(data);
                    Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(false);

                    m_ftRequestTime = -1.0f;
                    m_bCanRequest = false;

                    // 1v1 阶段计数
                    StatAgent.onEvent(17.ToString());
                }
                else if (65 == nTemp)
                {
                    // 继续等待
                    m_ftRequestTime = -1.0f;
                    // Clearing the pending time and reopening the gate lets Update send the next
                    // attempt once the 2 s gap has run out.
                    m_bCanRequest = true;
                }
                else
                {
                    // Other codes are only logged, leaving the request pending until the 15 s
                    // limit ends the search.
                    Debug.Log(string.Format("1v1 匹配结果 {0}", nTemp));
                }
            }
        );
    }
    #endregion
}
