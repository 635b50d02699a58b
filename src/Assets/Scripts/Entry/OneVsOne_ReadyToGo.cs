/*
 * Plays the countdown before a round. Update measures the seconds since Reset and maps them to
 * steps 0–5, one per second, and CustomEvent shows Ready, 3, 2, 1 and Go in turn. Step 5 hides
 * everything, closes the ready window and sends Play_Start to the play, clothing and gaming
 * windows, which starts the round timer. m_nProgress makes each step run once and only forward.
 */
using UnityEngine;

public class OneVsOne_ReadyToGo : MonoBehaviour
{
    public GameObject m_Ready_Obj;
    public GameObject m_3_Obj;
    public GameObject m_2_Obj;
    public GameObject m_1_Obj;
    public GameObject m_Go_Obj;

    #region 进度
    /// <summary>
    /// Time.time of the last Reset; steps are counted from it.
    /// </summary>
    float m_ftTime;
    /// <summary>
    /// Last step shown; Reset sets it to -1 so step 0 runs on the first frame.
    /// </summary>
    int m_nProgress = -1;
    #endregion

    #region 引擎事件
    void Start()
    {

    }

    void Update()
    {
        // For example, 2.4 s after Reset gives step 2, which shows the "2" object.
        float ftTime = Time.time - m_ftTime;
        if (ftTime < 1.0f)
        {
            CustomEvent(0);
        }
        else if (ftTime < 2.0f)
        {
            CustomEvent(1);
        }
        else if (ftTime < 3.0f)
        {
            CustomEvent(2);
        }
        else if (ftTime < 4.0f)
        {
            CustomEvent(3);
        }
        else if (ftTime < 5.0f)
        {
            CustomEvent(4);
        }
        else
        {
            CustomEvent(5);
        }
    }
    #endregion

    #region 内部
    void CustomEvent(int nProgress)
    {
        // Lower or repeated steps are ignored. A slow frame can skip steps, which does no harm
        // because each case sets all five objects.
        if (m_nProgress >= nProgress)
        {
            return;
        }
        m_nProgress = nProgress;

        switch (m_nProgress)
        {
            case 0:
                {
                    m_Ready_Obj.SetActive(true);
                    m_3_Obj.SetActive(false);
                    m_2_Obj.SetActive(false);
                    m_1_Obj.SetActive(false);
                    m_Go_Obj.SetActive(false);
                }
                break;
            case 1:
                {
                    m_Ready_Obj.SetActive(false);
                    m_3_Obj.SetActive(true);
                    m_2_Obj.SetActive(false);
                    m_1_Obj.SetActive(false);
                    m_Go_Obj.SetActive(false);
                }
                break;
            case 2:
                {
                    m_Ready_Obj.SetActive(false);
                    m_3_Obj.SetActive(false);
                    m_2_Obj.SetActive(true);
                    m_1_Obj.SetActive(false);
                    m_Go_Obj.SetActive(false);
                }
                break;
            case 3:
                {
                    m_Ready_Obj.SetActive(false);
                    m_3_Obj.SetActive(false);
                    m_2_Obj.SetActive(false);
                    m_1_Obj.SetActive(true);
                    m_Go_Obj.SetActive(false);
                }
                break;
            case 4:
                {
                    m_Ready_Obj.SetActive(false);
                    m_3_Obj.SetActive(false);
                    m_2_Obj.SetActive(false);
                    m_1_Obj.SetActive(false);
                    m_Go_Obj.SetActive(true);
                }
                break;
            case 5:
                {
                    m_Ready_Obj.SetActive(false);
                    m_3_Obj.SetActive(false);
                    m_2_Obj.SetActive(false);
                    m_1_Obj.SetActive(false);
                    m_Go_Obj.SetActive(false);

                    // Closes the countdown window, then tells the three windows to start the
                    // round.
                    Base.GetInit().GetWindow("Panel-1v1-ReadyToGo").SetActive(false);
                    Base.GetInit().GetWindow("Panel-1v1-Play").SendMessage("Play_Start", SendMessageOptions.DontRequireReceiver);
                    Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("Play_Start", SendMessageOptions.DontRequireReceiver);
                    Base.GetInit().GetWindow("Panel-GamingWindow").SendMessage("Play_Start", SendMessageOptions.DontRequireReceiver);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Restarts the countdown; without it, m_nProgress would still be 5 from the previous run and
    /// every step would be ignored.
    /// </summary>
    void Reset()
    {
        m_ftTime = Time.time;
        m_nProgress = -1;   
    }
    #endregion
}
