/*
 * Plays a mission's opening dialogue for the player's current point. Reset loads the mission
 * record, marks the key line, requests the background and starts the first line. SetTalk swaps the
 * left (speaker) and right (listener) portraits and restarts the text reveal. Update types the
 * line into the normal or red box. TalkNext either finishes the current line or advances, and
 * opens the confirm window at the end. These three share m_ftTextStartTime and m_strText, and
 * HideAll destroys the scene's objects on exit.
 */
using System;
using System.Linq;
using UnityEngine;

public class Mission : MonoBehaviour
{
    /// <summary>
    /// Position within m_Data.mStartTalk of the line being shown.
    /// </summary>
    int m_nTalkIndex = 0;

    public GameObject m_MissionNameLabel = null;
    public UILabel m_DialogBox_Normal = null;
    public UILabel m_DialogBox_Red = null;

    /// <summary>
    /// Index of the line shown in the red box; -1 means none.
    /// </summary>
    int m_nKeyLanguageIndex = -1;

    GameObject m_BG_Obj = null;

    /// <summary>
    /// Speaker and feeling of the left portrait, with 0 and 0 meaning none. They are set only after
    /// a portrait actually loads, so a failed load makes the next line try again.
    /// </summary>
    int m_nActor_0_ID = 0;
    int m_nActor_0_Feeling = 0;

    int m_nActor_1_ID = 0;
    int m_nActor_1_Feeling = 0;

    GameObject m_Actor_0_Obj = null;
    GameObject m_Actor_1_Obj = null;

    MissionHelper.MissionTle m_Data = new MissionHelper.MissionTle();

    public GameObject m_Actor_Name_Label = null;

    /// <summary>
    /// Time the current line started revealing. A start far in the past, such as -3600, makes
    /// Update show the whole line at once.
    /// </summary>
    float m_ftTextStartTime = -3600.0f;
    string m_strText = string.Empty;
    /// <summary>
    /// Seconds per revealed character.
    /// </summary>
    float m_ftTimePerChar = 0.05f;

    GameObject m_VoiceObj = null;

    public GameObject m_Button_Skip = null;

    void Start()
    {
    }

    void Update()
    {
        // Example: 0.37 s after SetTalk, 0.37 / 0.05 = 7.4 truncates to 7 characters. The count is
        // clamped to the text length so Substring never overruns; before any line is set, the text
        // is empty and nothing shows.
        int nCount = (int)((Time.time - m_ftTextStartTime) / m_ftTimePerChar);
        if (nCount > m_strText.Length)
        {
            nCount = m_strText.Length;
        }

        string showText = m_strText.Substring(0, nCount);

        // The key line goes into the red box and the normal box is cleared, so only one box holds
        // text at a time.
        if (m_nTalkIndex == m_nKeyLanguageIndex)
        {
            m_DialogBox_Normal.text = string.Empty;
            m_DialogBox_Red.text = showText;
        }
        else
        {
            m_DialogBox_Normal.text = showText;
            m_DialogBox_Red.text = string.Empty;
        }
    }

    void Reset()
    {
        // The skip button stays hidden if the mission record is missing or FindMapMissionStatus
        // returns null for this point.
        m_Button_Skip.SetActive(false);

        m_Data = Singleton<MissionHelper>.InStance().FindMissionTle(Singleton<PlayerHelper>.InStance().mPoint);
        if (null == m_Data)
        {
            // With no mission for this point, nothing else is reset.
            return;
        }

        m_MissionNameLabel.GetComponent<UILabel>().text = string.Format("{0}", m_Data.mName);

        //下方按钮
        MissionStatus info = Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(Singleton<PlayerHelper>.InStance().mPoint);
        if (null != info)
        {
            m_Button_Skip.SetActive(true);
        }

        // The key line is the first position holding the same ID as the last entry. Example: [10,
        // 11, 12] gives 2; [5, 7, 5] gives 0.
        m_nKeyLanguageIndex = -1;
        if (m_Data.mStartTalk.Count > 0)
        {
            int iLast = m_Data.mStartTalk[m_Data.mStartTalk.Count - 1];
            for (int i = 0; i < m_Data.mStartTalk.Count; ++i)
            {
                if (iLast == m_Data.mStartTalk[i])
                {
                    m_nKeyLanguageIndex = i;
                    break;
                }
            }
        }

        //BG
        if (null != m_BG_Obj)
        {
            // The previous background is destroyed before the new one is requested, so repeated
            // Reset calls do not stack backgrounds.
            Destroy(m_BG_Obj);
            m_BG_Obj = null;
        }

        // Loads asynchronously; the callback closes the loading overlay whether or not a prefab
        // came back.
        DownloadManager.GetInit().LoadGameObject(string.Format("Texture-BG-{0}", m_Data.mBackImageID), (GameObject prefab) =>
        {
            if (null != prefab)
            {
                m_BG_Obj = (GameObject)Instantiate(prefab);
                m_BG_Obj.transform.parent = gameObject.transform;
            }

            SmallLoading.GetInit().Close(E_CloseType.All);
        });

        ////初始化
        m_nTalkIndex = 0;
        // Guards against a mission with no lines; otherwise the first line plays immediately.
        if (m_nTalkIndex < m_Data.mStartTalk.Count)
        {
            SetTalk(m_Data.mStartTalk[m_nTalkIndex]);
        }

        // Reaches any component on this object or its children that handles RefreshNewbie, once
        // the mission is set up.
        BroadcastMessage("RefreshNewbie", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Looks up a line by ID and replaces each portrait only if its ID or feeling changed, so
    /// consecutive lines by the same character in the same mood keep the existing portrait.
    /// </summary>
    void SetTalk(int nID)
    {
        DialogText talk = Singleton<DialogTextHelper>.InStance().FindDialogText(nID);

        //声音
        if (null != m_VoiceObj)
        {
            Destroy(m_VoiceObj);
            m_VoiceObj = null;
        }

        //L
        if (m_nActor_0_ID == talk.nSpeaker && m_nActor_0_Feeling == talk.nSpeakerFeeling)
        {
        }
        else
        {
            // IDs are cleared first and set again only after a new portrait is created.
            m_nActor_0_ID = 0;
            m_nActor_0_Feeling = 0;

            if (null != m_Actor_0_Obj)
            {
                if (null != m_Actor_0_Obj.GetComponent<Animator>())
                {
                    // The old portrait plays its out animation and is destroyed 3 seconds later,
                    // so it can leave while the new one plays in.
                    m_Actor_0_Obj.GetComponent<Animator>().Play("out");
                }

                Destroy(m_Actor_0_Obj, 3.0f);
                m_Actor_0_Obj = null;
            }

            // Speaker and feeling both 0 leave the left slot empty.
            if (0 != talk.nSpeaker || 0 != talk.nSpeakerFeeling)
            {
                // IDs of 100 and above load synchronously from Resources under mission/prefab;
                // lower IDs load through DownloadManager and appear when its callback runs.
                // Exceptions from the synchronous path are swallowed, leaving the slot empty.
                if (talk.nSpeaker >= 100)
                {
                    try
                    {
                        UnityEngine.Object prefab_0 = Resources.Load(string.Format("mission/prefab/Texture-Actor-{0}-{1}", talk.nSpeaker, talk.nSpeakerFeeling));
                        if (null != prefab_0)
                        {
                            m_Actor_0_Obj = (GameObject)Instantiate(prefab_0);
                            m_Actor_0_Obj.transform.parent = gameObject.transform;
                            if (null != m_Actor_0_Obj.GetComponent<Animator>())
                            {
                                m_Actor_0_Obj.GetComponent<Animator>().Play("in");
                            }

                            m_nActor_0_ID = talk.nSpeaker;
                            m_nActor_0_Feeling = talk.nSpeakerFeeling;
                        }
                    }
                    catch (System.Exception)
                    {

                    }
                }
                else
                {
                    DownloadManager.GetInit().LoadGameObject(string.Format("Texture-Actor-{0}-{1}", talk.nSpeaker, talk.nSpeakerFeeling), (GameObject prefab_0) =>
                    {
                        if (null != prefab_0)
                        {
                            m_Actor_0_Obj = (GameObject)Instantiate(prefab_0);
                            m_Actor_0_Obj.transform.parent = gameObject.transform;
                            if (null != m_Actor_0_Obj.GetComponent<Animator>())
                            {
                                m_Actor_0_Obj.GetComponent<Animator>().Play("in");
                            }

                            m_nActor_0_ID = talk.nSpeaker;
                            m_nActor_0_Feeling = talk.nSpeakerFeeling;
                        }
                    });
                }
            }
        }

        //R
        if (m_nActor_1_ID == talk.nListener && m_nActor_1_Feeling == talk.nListenerFeeling)
        {
        }
        else
        {
            // Same rules as the left slot, keyed on the listener and listener feeling.
            m_nActor_1_ID = 0;
            m_nActor_1_Feeling = 0;

            if (null != m_Actor_1_Obj)
            {
                if (null != m_Actor_1_Obj.GetComponent<Animator>())
                {
                    m_Actor_1_Obj.GetComponent<Animator>().Play("out");
                }
                Destroy(m_Actor_1_Obj, 3.0f);
                m_Actor_1_Obj = null;
            }

            if (0 != talk.nListener || 0 != talk.nListenerFeeling)
            {
                if (talk.nListener >= 100)
                {
                    try
                    {
                        UnityEngine.Object prefab_1 = Resources.Load(string.Format("mission/prefab/Texture-Actor-{0}-{1}", talk.nListener, talk.nListenerFeeling));
                        if (null != prefab_1)
                        {
                            m_Actor_1_Obj = (GameObject)Instantiate(prefab_1);
                            m_Actor_1_Obj.transform.parent = gameObject.transform;
                            if (null != m_Actor_1_Obj.GetComponent<Animator>())
                            {
                                m_Actor_1_Obj.GetComponent<Animator>().Play("in");
                            }

                            m_nActor_1_ID = talk.nListener;
                            m_nActor_1_Feeling = talk.nListenerFeeling;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
                else
                {
                    DownloadManager.GetInit().LoadGameObject(string.Format("Texture-Actor-{0}-{1}", talk.nListener, talk.nListenerFeeling), (GameObject prefab_0) =>
                    {
                        if (null != prefab_0)
                        {
                            m_Actor_1_Obj = (GameObject)Instantiate(prefab_0);
                            m_Actor_1_Obj.transform.parent = gameObject.transform;

                            if (null != m_Actor_1_Obj.GetComponent<Animator>())
                            {
                                m_Actor_1_Obj.GetComponent<Animator>().Play("in");
                            }

                            m_nActor_1_ID = talk.nListener;
                            m_nActor_1_Feeling = talk.nListenerFeeling;
                        }
                    });
                }
            }
        }

        //显示文字
        m_ftTextStartTime = Time.time;
        // Resetting the start time above restarts the reveal in Update from the first character.
        m_strText = talk.strText;

        //显示姓名
        m_Actor_Name_Label.GetComponent<UILabel>().text = GameData.GetActorName(talk.nSpeaker);
    }

    /// <summary>
    /// Immediate teardown for leaving the mission. Unlike SetTalk, it destroys portraits without
    /// the 3-second delay, and it zeroes the IDs so the next SetTalk loads fresh portraits.
    /// MissionExitConfirmWindow sends HideAll to the window named Panel-Mission before deleting it.
    /// </summary>
    void HideAll()
    {
        if (null != m_BG_Obj)
        {
            Destroy(m_BG_Obj);
            m_BG_Obj = null;
        }

        if (null != m_Actor_0_Obj)
        {
            Destroy(m_Actor_0_Obj);
            m_Actor_0_Obj = null;
        }

        if (null != m_Actor_1_Obj)
        {
            Destroy(m_Actor_1_Obj);
            m_Actor_1_Obj = null;
        }

        if (null != m_VoiceObj)
        {
            Destroy(m_VoiceObj);
            m_VoiceObj = null;
        }

        m_nActor_0_ID = 0;
        m_nActor_0_Feeling = 0;
        m_nActor_1_ID = 0;
        m_nActor_1_Feeling = 0;

        m_DialogBox_Normal.text = string.Empty;
        m_DialogBox_Red.text = string.Empty;

        DownloadManager.GetInit().ClearAllObj();
    }

    /// <summary>
    /// Handles a tap on the dialogue: if the line is fully revealed it advances, otherwise it
    /// completes the line at once.
    /// </summary>
    void TalkNext()
    {
        // The comparison is strictly greater, so a tap at the exact moment the last character
        // appears still only completes the line.
        if ((Time.time - m_ftTextStartTime) / m_ftTimePerChar > m_strText.Length)
        {
            ++m_nTalkIndex;

            // Reaching the key line's position sends Cover_Next to Panel-Cover-ChangeAttire.
            if (m_nKeyLanguageIndex == m_nTalkIndex)
            {
                Base.GetInit().GetWindow("Panel-Cover-ChangeAttire").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
            }

            //获得下一句编号
            int nNextID = 0;
            // The last entry is never played from here. Example with [10, 11, 12]: Reset plays 10
            // and the first tap plays 11. The next tap reaches index 2, fails 2 < 2 and ends the
            // dialogue. The key index is also 2, so Cover_Next reaches that window twice.
            if (m_nTalkIndex < m_Data.mStartTalk.Count - 1)
            {
                nNextID = m_Data.mStartTalk[m_nTalkIndex];
            }

            //刷新内容
            if (nNextID > 0)
            {
                SetTalk(nNextID);
            }
            else
            {
                // End of dialogue: opens the confirm window and sends Cover_Next to two cover
                // windows.
                Base.GetInit().GetWindow("Panel-MissionConfirm").SetActive(true);
                Base.GetInit().GetWindow("Panel-Cover-ChangeAttire").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().GetWindow("Panel-Cover-Mission-2").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);

                if (null != m_VoiceObj)
                {
                    Destroy(m_VoiceObj);
                    m_VoiceObj = null;
                }
            }
        }
        else
        {
            // Jumps the reveal to the full line, so the next tap advances.
            m_ftTextStartTime = -3600.0f;

            if (null != m_VoiceObj)
            {
                Destroy(m_VoiceObj);
                m_VoiceObj = null;
            }
        }
    }

    /// <summary>
    /// Opens the confirm window directly, leaving the remaining lines unplayed.
    /// </summary>
    void TalkSkip()
    {
        Base.GetInit().GetWindow("Panel-MissionConfirm").SetActive(true);
    }

    void Close()
    {
        Base.GetInit().GetWindow("Panel-MissionExit").SetActive(true);
    }

    /// <summary>
    /// Scene entry and exit stats are paired with enable and disable.
    /// </summary>
    void OnEnable()
    {
        StatAgent.EntryScene("Renwu");
    }

    void OnDisable()
    {
        StatAgent.QuitScene("Renwu");
    }
}
