/*
 * Runs one timed round of a 1v1 dress-up match. Reset loads the match data and deals the clothing
 * ids out in groups of five. Play_Start then releases a 30-second countdown that Update ticks and
 * displays. Each SelectOne in a new item category moves to the next group until the score button
 * appears. CommitAinAvt sends the player's avatar string, and the reply decides the next step:
 * poll for the result every two seconds through GetResult_Repeat, fail through CommitFail, or
 * build the result straight away. m_bComplete is the shared flag that freezes the countdown and
 * stops late replies from starting a poll, and ToResult finally swaps the play windows for the
 * result view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Newtonsoft.Json.Linq;

public class OneVsOne_Play : MonoBehaviour
{
    public GameObject m_MissionName_Label;
    public GameObject m_Label_Time;
    public GameObject m_Win_Obj;
    public GameObject m_Button_Score;

    #region 全局
    /// <summary>
    /// Set only by Play_Start; until then Update returns at once, so the label written by Reset
    /// stays at 30.00.
    /// </summary>
    bool m_bStart = false;
    /// <summary>
    /// Set when the countdown runs out or when a commit reply arrives with code 2, 44 or 65. Once
    /// it is set, Update stops ticking and a later code-2 reply no longer starts polling.
    /// </summary>
    bool m_bComplete = false;
    /// <summary>
    /// Gate so only one OnAskMatchResult request is outstanding at a time: it is cleared when a
    /// poll is sent and set again only by a code-65 reply.
    /// </summary>
    bool m_bCanGetResult = false;
    SCRetSearchHeartMatch m_Data = new SCRetSearchHeartMatch();
    List<int> m_AttireData = new List<int>();
    /// <summary>
    /// Index of the group of five clothing ids now shown; -1 before the first ProgressNext, so that
    /// call moves to group 0.
    /// </summary>
    int m_nProgress = -1;
    /// <summary>
    /// Category (id / 1000) of the last selected item. int.MaxValue can never equal an int divided
    /// by 1000, so the first selection after Reset always advances.
    /// </summary>
    int m_nLastType = int.MaxValue;
    public List<GameObject> m_Element_List = new List<GameObject>();
    #endregion

    #region 倒计时
    /// <summary>
    /// Seconds left in the round; it freezes once m_bComplete is set, and GetResult_Repeat adds
    /// whatever is left to its timeout.
    /// </summary>
    float m_ftDuration = -1.0f;
    #endregion

    #region 提交结果
    /// <summary>
    /// Time.time when polling began; -3600 marks that no poll is running.
    /// </summary>
    float m_ftGetResult_StartTime = -3600.0f;
    #endregion

    #region 最终结果
    SCRetHeartMatchResult m_ResultData = new SCRetHeartMatchResult();
    #endregion

    #region 引擎事件
    void Start()
    {
        
    }

    void Update()
    {
        if (false == m_bStart)
        {
            return;
        }

        if (m_bComplete)
        {
            return;
        }

        m_ftDuration -= Time.deltaTime;
        // When time runs out, the round fails locally. The flag is set before CommitFail, so
        // following frames return early and a later code-2 commit reply cannot start polling.
        if (m_ftDuration < 0.0f)
        {
            m_ftDuration = -1.0f;
            if (false == m_bComplete)
            {
                // 失败
                m_bComplete = true;
                Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(false);
                CommitFail();
            }
            
        }

        // Clamping keeps the -1 sentinel off the display, so after expiry the label reads 0.00.
        float ftTemp = Mathf.Clamp(m_ftDuration, 0.0f, 3600.0f);
        // The label is rebuilt every frame from the text for 50184, the seconds with two decimals,
        // and the text for 50185.
        m_Label_Time.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50184);
        m_Label_Time.GetComponent<UILabel>().text += string.Format("{0:f2}", ftTemp);
        m_Label_Time.GetComponent<UILabel>().text += LanguageHelper.InStance().FindLanguage(50185);
    }
    #endregion

    #region 提交
    void CommitFail()
    {
        // Fewer than three wins shows the plain fail tip; three or more open the relive window
        // with the 50186 text as its title. For example, mWins 2 gives the fail tip and mWins 3
        // gives relive.
        if (HeartArenaHelper.InStance().mWins < 3)
        {
            Base.GetInit().GetWindow("Panel-1v1-FailTip").SetActive(true);
            Base.GetInit().GetWindow("Panel-1v1-FailTip").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            string strTemp = LanguageHelper.InStance().FindLanguage(50186);
            Base.GetInit().GetWindow("Panel-1v1-Relive").SetActive(true);
            Base.GetInit().GetWindow("Panel-1v1-Relive").SendMessage("Reset", strTemp, SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion

    #region 公开
    void Play_Start()
    {
        m_bStart = true;
    }
    #region 静态事件处理
    /// <summary>
    /// Prepares a new round: copies the clothing ids, rewinds progress and category so ProgressNext
    /// shows group 0, and sets 30 s while leaving the countdown stopped until Play_Start.
    /// </summary>
    void Reset(SCRetSearchHeartMatch data)
    {
        m_Data = data;

        m_MissionName_Label.GetComponent<UILabel>().text = m_Data.theme;
        // The win count picks a sprite named num-N; for example, 2 wins selects "num-2".
        m_Win_Obj.GetComponent<UISprite>().spriteName = string.Format("num-{0}", HeartArenaHelper.InStance().mWins);
        m_Button_Score.SetActive(false);

        m_AttireData.Clear();
        for (int i = 0; i < data.cloths.Count; i++)
        {
            m_AttireData.Add(data.cloths[i]);
        }

        m_nLastType = int.MaxValue;
        m_nProgress = -1;

        m_ftDuration = 30.0f;
        m_bStart = false;
        m_bComplete = false;

        ProgressNext();

        m_Label_Time.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50184);
        m_Label_Time.GetComponent<UILabel>().text += string.Format("{0:f2}", m_ftDuration);
        m_Label_Time.GetComponent<UILabel>().text += LanguageHelper.InStance().FindLanguage(50185);
    }
    /// <summary>
    /// Only dresses the model on the theme background; trying an item on does not advance progress.
    /// </summary>
    void TryOn(int nID)
    {
        Base.GetInit().GetWindow("Panel-Theme-BG").SendMessage("ChangeClothing", nID, SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Items are grouped by category nID / 1000 using integer division, so 12034 falls in category
    /// 12. Picking another item of the same category as the last pick is ignored, and a new
    /// category moves to the next group.
    /// </summary>
    void SelectOne(int nID)
    {
        if (m_nLastType == nID / 1000)
        {
            return;
        }

        m_nLastType = nID / 1000;
        ProgressNext();
    }
    #endregion
    #endregion
    #region 内部
    /// <summary>
    /// Plays "out" on the current element. If the next group would start past the end of the list,
    /// it shows the score button; otherwise it plays "in" on the next element and hands it up to
    /// five ids. With 12 ids, group 0 gets 0–4, group 1 gets 5–9 and group 2 gets 10–11; the fourth
    /// call shows the button because 15 ≥ 12.
    /// </summary>
    void ProgressNext()
    {
        // The upper bound limits the "out" animation to the first 16 elements.
        if (m_nProgress >= 0 && m_nProgress < 16)
        {
            m_Element_List[m_nProgress].GetComponent<Animator>().Play("out");
        }

        m_nProgress += 1;
        int nTemp = m_nProgress * 5;
        if (nTemp >= m_AttireData.Count)
        {
            // 结束
            m_Button_Score.SetActive(true);
        }
        else
        {
            m_Element_List[m_nProgress].GetComponent<Animator>().Play("in");

            List<int> arrTemp = new List<int>();
            int nProgress = m_nProgress * 5;
            for (int i = nProgress; i < nProgress + 5 && i < m_AttireData.Count; i++)
            {
                arrTemp.Add(m_AttireData[i]);
            }
            m_Element_List[m_nProgress].SendMessage("Reset", arrTemp, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnEnable()
    {
        StatAgent.EntryScene("1V1");
    }
    void OnDisable()
    {
        StatAgent.QuitScene("1V1");
    }
    /// <summary>
    /// Hides the score button so the outfit goes out once, shows loading mode 0 and submits.
    /// </summary>
    void CommitAinAvt()
    {
        m_Button_Score.SetActive(false);

        Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-LoadingWindow").SendMessage("Reset", 0, SendMessageOptions.DontRequireReceiver);

        CommitAinAvt_Repeat();
    }
    /// <summary>
    /// Builds the avatar string from GameData.m_Avt with the player's current eyes, mouth and
    /// adornment, and sends it with the theme id.
    /// </summary>
    void CommitAinAvt_Repeat()
    {
        AvtData _Avt = new AvtData();
        _Avt = GameData.m_Avt;

        _Avt.nEye_ID = PlayerHelper.InStance().mEyes;
        _Avt.nMouth_ID = PlayerHelper.InStance().mMouth;
        _Avt.nTattoo_ID = PlayerHelper.InStance().mAdorn;
        string strAvt = GameData.AvtData_To_String(_Avt);
        HeartArenaHelper.InStance().OnAskCommitMatchScore(m_Data.themeid, strAvt,
            (JObject resp) =>
            {
                int nTemp = (int)resp["result"];
                // For code 2, polling starts unless the round already ended. GetResult runs before
                // m_bComplete is set, and setting the flag then freezes m_ftDuration, which the
                // poll timeout uses.
                if (2 == nTemp)
                {
                    if (m_bComplete)
                    {
                        // nothing
                    }
                    else
                    {
                        GetResult();
                        m_bComplete = true;
                    }
                }
                else if (44 == nTemp)
                {
                    // Code 44 ends the round as a failure, through the same path as countdown
                    // expiry.
                    CommitFail();

                    Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(false);

                    m_bComplete = true;
                }
                else if (65 == nTemp)
                {
                    // Code 65 builds the result straight from this reply. uid is left empty and
                    // the opponent name comes from the match data; ToResult then runs after 1.45 s
                    // while the small loading indicator shows.
                    Debug.LogWarning(string.Format("1v1 提交 avt 错误 {0}", nTemp));

                    string theme = m_Data.theme;
                    int succ = (int)resp["succ"];
                    int money = (int)resp["money"];
                    string uid = string.Empty;
                    string name = m_Data.name;
                    string avt = (string)resp["avt"];
                    int score = (int)resp["score"];
                    string savt = (string)resp["savt"];
                    int sscore = (int)resp["sscore"];
                    m_ResultData = new SCRetHeartMatchResult()
                    {
                        theme = theme,
                        succ = succ,
                        money = money,
                        uid = uid,
                        name = name,
                        avt = avt,
                        score = score,
                        savt = savt,
                        sscore = sscore
                    };

                    SmallLoading.GetInit().Open(5.0f, true);
                    Invoke("ToResult", 1.45f);
                    Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(false);

                    m_bComplete = true;
                }
                else
                {
                    // Any other code is only logged; m_bComplete stays unset, so the countdown
                    // keeps running.
                    Debug.LogWarning(string.Format("1v1 提交 avt 错误 {0}", nTemp));
                }
            }
        );
    }
    /// <summary>
    /// Polls at once and then every 2 s, with loading mode 2 shown.
    /// </summary>
    void GetResult()
    {
        m_ftGetResult_StartTime = Time.time;
        m_bCanGetResult = true;
        InvokeRepeating("GetResult_Repeat", 0.0f, 2.0f);
        Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-LoadingWindow").SendMessage("Reset", 2, SendMessageOptions.DontRequireReceiver);
    }
    void GetResult_Repeat()
    {
        // Gives up after the time left in the round plus 12 s. For example, with 10 s left at
        // submission, it fails 22 s after GetResult started.
        if (m_ftGetResult_StartTime + m_ftDuration + 12.0f < Time.time)
        {
            CancelInvoke("GetResult_Repeat");
            m_ftGetResult_StartTime = -3600.0f;

            Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(false);
            CommitFail();

            return;
        }

        // Skips ticks while an earlier poll is still unanswered.
        if (m_bCanGetResult)
        {
            m_bCanGetResult = false;
        }
        else
        {
            return;
        }

        HeartArenaHelper.InStance().OnAskMatchResult(
            (JObject resp_Result) =>
            {
                int nTemp = (int)resp_Result["result"];
                // Code 2 carries the full result: polling stops and ToResult is scheduled 1.45 s
                // later.
                if (2 == nTemp)
                {
                    string theme = (string)resp_Result["theme"];
                    int succ = (int)resp_Result["succ"];
                    int money = (int)resp_Result["money"];
                    string uid = (string)resp_Result["uid"];
                    string name = (string)resp_Result["name"];
                    string avt = (string)resp_Result["avt"];
                    int score = (int)resp_Result["score"];
                    string savt = (string)resp_Result["savt"];
                    int sscore = (int)resp_Result["sscore"];
                    m_ResultData = new SCRetHeartMatchResult()
                    {
                        theme = theme,
                        succ = succ,
                        money = money,
                        uid = uid,
                        name = name,
                        avt = avt,
                        score = score,
                        savt = savt,
                        sscore = sscore
                    };

                    SmallLoading.GetInit().Open(5.0f, true);
                    Invoke("ToResult", 1.45f);
                    CancelInvoke("GetResult_Repeat");
                    m_ftGetResult_StartTime = -3600.0f;

                    Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(false);
                }
                else if (44 == nTemp)
                {
                    // Code 44 stops polling and fails the round.
                    CancelInvoke("GetResult_Repeat");
                    m_ftGetResult_StartTime = -3600.0f;
                    CommitFail();

                    Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(false);
                }
                else if (65 == nTemp)
                {
                    // 继续查询
                    m_bCanGetResult = true;
                }
                else
                {
                    // Other codes show a notice but leave the repeat running with the gate closed,
                    // so only the timeout ends it.
                    GameData.ShowNotice(nTemp);
                }
            }
        );
    }
    /// <summary>
    /// Swaps the play view for the result view. It hides the play window and theme background,
    /// shows savt in the Ain panel under the local player's name and avt in the Other panel under
    /// the result's name, then passes m_ResultData to the result panel.
    /// </summary>
    void ToResult()
    {
        Base.GetInit().GetWindow("Panel-1v1-Play").SetActive(false);
        {
            Base.GetInit().GetWindow("Panel-Theme-BG").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
            Base.GetInit().GetWindow("Panel-Theme-BG").SetActive(false);
        }

        AvtData TA_Data = GameData.String_To_AvtData(m_ResultData.savt);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SetActive(true);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("Reset", TA_Data, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("Change_BG_1v1_Result", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("SetName", PlayerHelper.InStance().mName);
        AvtData Other_Data = GameData.String_To_AvtData(m_ResultData.avt);
        Base.GetInit().GetWindow("Panel-PK-BG-Other").SetActive(true);
        Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("Reset", Other_Data, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("SetName", m_ResultData.name);

        Base.GetInit().GetWindow("Panel-1v1-Result").SetActive(true);
        Base.GetInit().GetWindow("Panel-1v1-Result").SendMessage("Reset", m_ResultData, SendMessageOptions.DontRequireReceiver);
    }
    #endregion
}
