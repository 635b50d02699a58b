/*
 * Plays a timed mission cutscene. After Reset picks a mission, Update walks a one-way timeline: an
 * opaque cover is shown for one second, then it fades out while the background appears, and from
 * four seconds on the dialogue runs. Each line set by SetTalk swaps the speaker and listener
 * portraits only when their ID or feeling changes, and UpdateText reveals the line one character
 * per 0.05 seconds. TalkNext either finishes a line that is still typing or advances to the next
 * one. After the last line the window closes, resumes music and, for a nonzero mission ID, returns
 * to the world map.
 */
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;

public class EventWindow : MonoBehaviour
{
    //0
    public GameObject m_Cover_0;
    //1
    public GameObject m_Cover_1;

    public GameObject m_DialogBox_BG;
    public GameObject m_DialogBox;

    GameObject m_BG_Obj;

    /// <summary>
    /// The speaker slot (actor 0) and listener slot (actor 1) remember the ID and feeling currently
    /// shown. 0/0 means the slot is empty or its load has not finished, so the next line that needs
    /// that actor loads it again.
    /// </summary>
    int m_nActor_0_ID;
    int m_nActor_0_Feeling;
    int m_nActor_1_ID;
    int m_nActor_1_Feeling;

    GameObject m_Actor_0_Obj;
    GameObject m_Actor_1_Obj;

    /// <summary>
    /// Time.time when Reset ran; Update measures the whole cutscene timeline from this value.
    /// </summary>
    float m_ftTime;
    /// <summary>
    /// Current and target alpha of m_Cover_1; Update moves the current value toward the target.
    /// </summary>
    float m_ftCurColor = 1.0f;
    float m_ftDestColor = 1.0f;

    MissionHelper.MissionTle m_Data = new MissionHelper.MissionTle();

    public GameObject m_Actor_Name_Label;

    /// <summary>
    /// Index into m_Data.mAfterTalk of the line on screen. It is -1 before the first line, so the
    /// first advance in TalkNext selects index 0.
    /// </summary>
    int m_nTalkIndex = -1;
    /// <summary>
    /// Start time of the reveal. Setting it to -3600 puts it far in the past, so the whole text
    /// counts as revealed; TalkNext uses this to skip the typing effect.
    /// </summary>
    float m_ftTextStartTime = -3600.0f;
    string m_strText = string.Empty;
    float m_ftTimePerChar = 0.05f;

    GameObject m_VoiceObj;

    void Update()
    {
        UpdateText();

        // Seconds since Reset. Below 1 is stage 0, from 1 up to 4 is stage 1, and 4 or more is
        // stage 2; for example, 2.5 s selects stage 1.
        float change = Time.time - m_ftTime;

        if (change < 1.0f)
        {
            CustomEvent(0);
        }
        else if (change < 4.0f)
        {
            CustomEvent(1);
        }
        else
        {
            CustomEvent(2);
        }

        // The fade runs only while the cover is shown. At 0.5 alpha per second, the drop from 1 to
        // 0 set in stage 1 takes 2 seconds, so it ends before stage 2 starts at 4 s.
        if (m_Cover_1.activeSelf)
        {
            m_ftCurColor = Mathf.MoveTowards(m_ftCurColor, m_ftDestColor, 0.5f * Time.deltaTime);
            m_Cover_1.GetComponent<UITexture>().color = new Color(1.0f, 1.0f, 1.0f, m_ftCurColor);
        }
    }

    /// <summary>
    /// Highest timeline stage already run. CustomEvent only moves it forward, so each stage's setup
    /// runs once per Reset.
    /// </summary>
    int m_nProgress = -1;

    void CustomEvent(int nProgress)
    {
        // Update calls this every frame with the current stage; this guard turns those repeated
        // calls into a single transition.
        if (m_nProgress >= nProgress)
        {
            return;
        }
        
        m_nProgress = nProgress;

        switch (m_nProgress)
        {
            // Stage 0 hides the dialog and shows cover 1 at full opacity.
            case 0:
                {
                    m_DialogBox_BG.SetActive(false);
                    m_Cover_0.SetActive(false);
                    m_Cover_1.SetActive(true);
                    m_ftCurColor = 1.0f;
                    m_ftDestColor = 1.0f;
                    m_Cover_1.GetComponent<UITexture>().color = new Color(1.0f, 1.0f, 1.0f, m_ftCurColor);
                }
                break;
            case 1:
                {
                    // Stage 1 starts fading cover 1 and shows the background if its download has
                    // already arrived; otherwise the load callback in Reset activates it.
                    m_ftDestColor = 0.0f;
                    if (null != m_BG_Obj)
                    {
                        m_BG_Obj.SetActive(true);
                    }
                }
                break;
            case 2:
                {
                    TalkNext();
                    m_Cover_1.SetActive(false);
                    m_Cover_0.SetActive(true);
                }
                break;
        }
    }

    void UpdateText()
    {
        // Characters shown equal elapsed time divided by 0.05, capped at the text length; for
        // example, 0.3 s after SetTalk shows 6 characters of a 20-character line.
        int num = (int)((Time.time - m_ftTextStartTime) / m_ftTimePerChar);
        if (num > m_strText.Length)
        {
            num = m_strText.Length;
        }
        string strText = m_strText.Substring(0, num);
        m_DialogBox.GetComponent<UILabel>().text = strText;
    }

    void Reset(int nMissionID)
    {
        // An unknown mission ID returns here and leaves the previous timeline, background and
        // progress untouched.
        m_Data = Singleton<MissionHelper>.InStance().FindMissionTle(nMissionID);

        if (null == m_Data)
        {
            return;
        }

        if (null != m_BG_Obj)
        {
            Destroy(m_BG_Obj);
            m_BG_Obj = null;
        }

        // The load is asynchronous, so the prefab may arrive before or after stage 1. It is
        // activated at once only if progress has already reached stage 1; otherwise stage 1
        // activates it.
        DownloadManager.GetInit().LoadGameObject
            (string.Format("Texture-BG-{0}", m_Data.mAfterTlakImg),
            delegate(GameObject prefab)
            {
                if (null != prefab)
                {
                    m_BG_Obj = (GameObject)Instantiate(prefab);
                    m_BG_Obj.transform.parent = gameObject.transform;
                    m_BG_Obj.SetActive(m_nProgress >= 1);
                }
            });

        // Restart the dialogue and the timeline; progress -1 lets stage 0 run again on the next
        // Update.
        m_nTalkIndex = -1;
        m_ftTime = Time.time;

        m_nProgress = -1;

        // Sends BGM_Play with argument 2 to the main camera; DontRequireReceiver means no error if
        // nothing handles it.
        Camera.main.SendMessage("BGM_Play", 2, SendMessageOptions.DontRequireReceiver);
    }

    void SetTalk(int nID)
    {
        // The dialog box is shown before the lookup, so an unknown ID leaves it visible with the
        // previous text.
        m_DialogBox_BG.SetActive(true);

        DialogText talk = Singleton<DialogTextHelper>.InStance().FindDialogText(nID);

        if (null == talk)
        {
            return;
        }

        if (null != m_VoiceObj)
        {
            Destroy(m_VoiceObj);
            m_VoiceObj = null;
        }

        // The speaker portrait is kept when the same actor and feeling continue. Otherwise it
        // plays its "out" animation and is destroyed after 3 seconds, which gives the animation
        // time to finish.
        if (m_nActor_0_ID == talk.nSpeaker && m_nActor_0_Feeling == talk.nSpeakerFeeling)
        {

        }
        else
        {
            // The ID and feeling are cleared first and set only after a successful load. A failed
            // or pending load therefore leaves 0/0, and a later line with the same actor tries the
            // load again.
            m_nActor_0_ID = 0;
            m_nActor_0_Feeling = 0;

            if (null != m_Actor_0_Obj)
            {

                if (null != m_Actor_0_Obj.GetComponent<Animator>())
                {
                    m_Actor_0_Obj.GetComponent<Animator>().Play("out");
                }
                Destroy(m_Actor_0_Obj, 3.0f);
                m_Actor_0_Obj = null;
            }

            // 0/0 means this line has no speaker, so the slot stays empty.
            if (0 != talk.nSpeaker || 0 != talk.nSpeakerFeeling)
            {
                // IDs of 100 and above load synchronously from Resources; for example, speaker 105
                // with feeling 2 uses mission/prefab/Texture-Actor-105-2. Lower IDs go through
                // DownloadManager, for example Texture-Actor-3-1, and appear when the callback
                // fires.
                if (talk.nSpeaker >= 100)
                {
                    try
                    {
                        GameObject res = (GameObject)Resources.Load(string.Format("mission/prefab/Texture-Actor-{0}-{1}", talk.nSpeaker, talk.nSpeakerFeeling));
                        if (null != res)
                        {
                            m_Actor_0_Obj = (GameObject)Instantiate(res);
                            m_Actor_0_Obj.transform.parent = gameObject.transform;
                            if (null != m_Actor_0_Obj.GetComponent<Animator>())
                            {
                                m_Actor_0_Obj.GetComponent<Animator>().Play("in");
                            }

                            m_nActor_0_ID = talk.nSpeaker;
                            m_nActor_0_Feeling = talk.nSpeakerFeeling;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {
                    DownloadManager.GetInit().
                        LoadGameObject
                        (
                        string.Format("Texture-Actor-{0}-{1}", talk.nSpeaker, talk.nSpeakerFeeling),
                        delegate(GameObject prefab_0)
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
                        }
                        );
                }
            }
        }


        // The listener slot follows the same rules as the speaker slot, using nListener and
        // nListenerFeeling.
        if (m_nActor_1_ID == talk.nListener && m_nActor_1_Feeling == talk.nListenerFeeling)
        {

        }
        else
        {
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
                        GameObject res = (GameObject)Resources.Load(string.Format("mission/prefab/Texture-Actor-{0}-{1}", talk.nListener, talk.nListenerFeeling));
                        if (null != res)
                        {
                            m_Actor_1_Obj = (GameObject)Instantiate(res);
                            m_Actor_1_Obj.transform.parent = gameObject.transform;
                            if (null != m_Actor_1_Obj.GetComponent<Animator>())
                            {
                                m_Actor_1_Obj.GetComponent<Animator>().Play("in");
                            }

                            m_nActor_1_ID = talk.nListener;
                            m_nActor_1_Feeling = talk.nListenerFeeling;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {
                    DownloadManager.GetInit().
                        LoadGameObject
                        (
                        string.Format("Texture-Actor-{0}-{1}", talk.nListener, talk.nListenerFeeling),
                        delegate(GameObject prefab_0)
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
                        }
                        );
                }
            }
        }

        // Restart the typing effect for the new line. The name label shows the speaker, even when
        // only a listener portrait is loaded.
        m_ftTextStartTime = Time.time;
        m_strText = talk.strText;

        m_Actor_Name_Label.GetComponent<UILabel>().text = GameData.GetActorName(talk.nSpeaker);
    }

    void OnDisable()
    {
        // Deactivation destroys every spawned object immediately and zeroes the actor IDs, so a
        // reopened window loads its portraits afresh.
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

        // Hides the box and blanks the label. m_strText is kept, so UpdateText writes it again on
        // the next frame if the window is enabled again.
        m_DialogBox_BG.SetActive(false);
        m_DialogBox.GetComponent<UILabel>().text = string.Empty;

    }

    void TalkNext()
    {
        // Calls made before stage 2 have no effect.
        if (m_nProgress < 2)
        {
            return;
        }

        // Same count as UpdateText but not rounded. The line counts as finished only when this
        // exceeds the length; for example, 20 characters need more than 1.0 s.
        float num = (Time.time - m_ftTextStartTime) / m_ftTimePerChar;
        if (num > m_strText.Length)
        {
            m_nTalkIndex++;

            if (m_nTalkIndex < m_Data.mAfterTalk.Count)
            {
                SetTalk(m_Data.mAfterTalk[m_nTalkIndex]);
            }
            else
            {
                // Past the last line, deactivating the window runs OnDisable, which destroys the
                // portraits and the background.
                gameObject.SetActive(false);

                Camera.main.SendMessage("BGM_Resume", SendMessageOptions.DontRequireReceiver);

                if (null != m_VoiceObj)
                {
                    Destroy(m_VoiceObj);
                    m_VoiceObj = null;
                }

                // With mission ID 0 the cutscene ends here. Otherwise a loading overlay opens for
                // 5 s, ToWorldMap runs 1.45 s later, and downloaded objects are cleared.
                if (m_Data.mMissionID != 0)
                {
                    SmallLoading.GetInit().Open(5.0f, true);

                    Invoke("ToWorldMap", 1.45f);

                    DownloadManager.GetInit().ClearAllObj();
                }
            }
        }
        else
        {
            // The line is still typing, so its start moves far into the past and the next
            // UpdateText shows all of it; the next call then advances.
            m_ftTextStartTime = -3600.0f;

            if (null != m_VoiceObj)
            {
                Destroy(m_VoiceObj);
                m_VoiceObj = null;
            }
        }
    }

    void ToWorldMap()
    {
        // Removes the event panel, then shows and resets the world map and sends ChangeLevel to
        // Base.
        Base.GetInit().DeleteWindow("Panel-Event");

        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }
}
