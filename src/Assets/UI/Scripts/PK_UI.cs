/*
 * Plays a challenge result as a timed sequence. Reset stores the record, restarts the clock and
 * hides every result object; Update then maps the seconds elapsed to a stage, and CustomEvent runs
 * each stage's effect once. The stages reveal the two scores, then the winner effect, then any
 * star reward, and finally the exit button.
 */
using UnityEngine;

public class PK_UI : MonoBehaviour {

    public GameObject m_Title_Label;
    public GameObject m_Win_Ain;                     // 胜负UI
    public GameObject m_Win_Other;
    public GameObject m_Score_Ain;
    public GameObject m_Score_Other;
    public GameObject m_Button_Exit;

    /// <summary>
    /// Time of the last Reset; Update measures the sequence from this moment.
    /// </summary>
    private float m_ftTime = 0.0f;
    private SCRetChallengeResult m_Data = new SCRetChallengeResult();
    /// <summary>
    /// Highest stage already run. -1 means none, so stage 0 can still fire after Reset.
    /// </summary>
    private int m_nProgress = -1;

    // Use this for initialization
    void Start () {

        m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50608);
    }
	
	// Update is called once per frame
	void Update () {
        // Stage windows: under 2 s is stage 0, 2–5 s stage 1, 5–7 s stage 2, 7–8 s stage 3, and
        // from 8 s on stage 4. For example, 6.3 s after Reset gives stage 2.
        float diff = Time.time - m_ftTime;

        if (diff < 2.0f)
        {
            CustomEvent(0);
        }
        else if (diff < 5.0f)
        {
            CustomEvent(1);
        }
        else if (diff < 7.0f)
        {
            CustomEvent(2);
        }
        else if (diff < 8.0f)
        {
            CustomEvent(3);
        }
        else
        {
            CustomEvent(4);
        }
    }

    void CustomEvent(int nProgress)
    {
        // Update calls this every frame. The guard lets a stage run only the first time it is
        // reached and never go back to an earlier one.
        if (m_nProgress >= nProgress)
        {
            return;
        }

        m_nProgress = nProgress;

        switch (m_nProgress)
        {
            case 0:
                break;
            case 1:
                {
                    // Each side's score object counts toward its target: sscore for the player
                    // side and score for the opponent, with bReset set for both.
                    ScoreLerp.ScoreInfo scoreInfo = new ScoreLerp.ScoreInfo();
                    scoreInfo.bReset = true;
                    scoreInfo.ftDestNum = m_Data.sscore;
                    m_Score_Ain.SetActive(true);
                    m_Score_Ain.SendMessage("SetDestNum", scoreInfo, SendMessageOptions.DontRequireReceiver);

                    scoreInfo.bReset = true;
                    scoreInfo.ftDestNum = m_Data.score;
                    m_Score_Other.SetActive(true);
                    m_Score_Other.SendMessage("SetDestNum", scoreInfo, SendMessageOptions.DontRequireReceiver);
                }
                break;
            case 2:
                {
                    // ----- 不同角色 不同的效果 -----
                    if (m_Data.win == 1)        // 玩家胜利
                    {
                        m_Win_Ain.SetActive(true);
                        m_Win_Ain.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

                    }
                    else
                    {
                        m_Win_Other.SetActive(true);
                        m_Win_Other.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                    }
                }
                break;
            case 3:
                // A star reward appears only when star is positive. It is shown as an item of type
                // 4 built by FillParam with the star count.
                if (m_Data.star > 0)
                {
                    ItemDesc itemDesc = new ItemDesc();
                    itemDesc.type     = 4;
                    itemDesc.FillParam(76, m_Data.star);

                    // ----- 显示道具 -----
                    GameData.ShowItemGet(itemDesc);
                }
                break;
            case 4:
                m_Button_Exit.SetActive(true);
                break;
            default:
                break;
        }
    }

    void HideAll()
    {
        m_Win_Ain.SetActive(false);
        m_Win_Other.SetActive(false);
        m_Score_Ain.SetActive(false);
        m_Score_Other.SetActive(false);
        m_Button_Exit.SetActive(false);
    }

    /// <summary>
    /// Called with a new result to restart the whole sequence from stage 0.
    /// </summary>
    void Reset(SCRetChallengeResult data)
    {
        m_Data = data;
        m_ftTime = Time.time;
        m_nProgress = -1;

        HideAll();
    }
}
