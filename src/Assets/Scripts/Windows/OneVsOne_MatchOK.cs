/*
 * Shows the player and the matched opponent after a 1v1 search, then moves to the play screen.
 * Reset stores the match data, restarts the timer and fills both labels. Update checks the elapsed
 * time each frame, and CustomEvent advances a one-way progress stage. Two seconds after Reset, the
 * second stage opens the loading overlay and schedules ToPlay. ToPlay builds the player's base
 * avatar and opens the theme background, play window and ready window.
 */
using UnityEngine;

public class OneVsOne_MatchOK : MonoBehaviour
{
    //标题Label
    public GameObject m_Label_Title;
    //玩家
    public GameObject m_Label_Ain;
    //对家
    public GameObject m_Label_Other;

    float m_ftTime;
    SCRetSearchHeartMatch m_Data = new SCRetSearchHeartMatch();

    /// <summary>
    /// The last stage handled; -1 means none, so the first Update after Reset runs stage 0.
    /// </summary>
    int m_nProgress = -1;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        float fDelta = Time.time - m_ftTime;
        if (fDelta < 2.0f)
        {
            CustomEvent(0);
        }
        else
        {
            CustomEvent(1);
        }
    }

    void CustomEvent(int nProgress)
    {
        // Stages only move forward and each runs once, even though Update calls this every frame.
        if (m_nProgress >= nProgress)
        {
            return;
        }
        m_nProgress = nProgress;

        switch (m_nProgress)
        {
            case 0:
                {
                }
                break;
            case 1:
                {
                    SmallLoading.GetInit().Open(5.0f, true);
                    // ToPlay runs 1.45 seconds after the loading overlay opens.
                    Invoke("ToPlay", 1.45f);
                }
                break;
            default:
                break;
        }
    }

    void Reset(SCRetSearchHeartMatch data)
    {
        m_Data = data;

        m_ftTime = Time.time;
        m_nProgress = -1;

        // The player label is the name and mWins, then a language-table suffix; the opponent label
        // uses the match name and score in the same way.
        m_Label_Ain.GetComponent<UILabel>().text = string.Format("{0}  {1} ", Singleton<PlayerHelper>.InStance().mName, Singleton<HeartArenaHelper>.InStance().mWins);
        m_Label_Ain.GetComponent<UILabel>().text += Singleton<LanguageHelper>.InStance().FindLanguage(50183);
        m_Label_Other.GetComponent<UILabel>().text = string.Format("{0}  {1} ", m_Data.name, m_Data.score);
        m_Label_Other.GetComponent<UILabel>().text += Singleton<LanguageHelper>.InStance().FindLanguage(50183);
    }

    void ToPlay()
    {
        Base.GetInit().GetWindow("Panel-1v1-Prize").SetActive(false);
        Base.GetInit().GetWindow("Panel-1v1-Exit").SetActive(false);
        Base.GetInit().GetWindow("Panel-1v1-MatchOK").SetActive(false);

        //--------------------------------------
        AvtData Ain_data;
        Ain_data = new AvtData();
        // Every clothing slot is 0, so only the eyes, mouth and tattoo come from the player.
        Ain_data.nHair_ID = 0;
        Ain_data.nCoat_ID = 0;
        Ain_data.nUpDress_ID = 0;
        Ain_data.nDownDress_ID = 0;
        Ain_data.nOnePieceDress_ID = 0;
        Ain_data.nStocking_ID = 0;
        Ain_data.nShoes_ID = 0;
        Ain_data.nDeck_Head_ID = 0;
        Ain_data.nDeck_Ear_ID = 0;
        Ain_data.nDeck_Neck_ID = 0;
        Ain_data.nDeck_Hand_ID = 0;
        Ain_data.nDeck_Middle_ID = 0;
        Ain_data.nDeck_Leg_ID = 0;
        Ain_data.nDeck_Other_ID = 0;
        Ain_data.nDeck_Bag_ID = 0;

        //其他
        Ain_data.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
        Ain_data.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth;
        Ain_data.nTattoo_ID = Singleton<PlayerHelper>.InStance().mAdorn;

        //--------------------------------------
        Base.GetInit().GetWindow("Panel-Theme-BG").SetActive(true);
        Base.GetInit().GetWindow("Panel-Theme-BG").SendMessage("Reset", Ain_data, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Theme-BG").SendMessage("Change_BG_1v1_Play", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Theme-BG").SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-1v1-Play").SetActive(true);
        // The play window receives the match data stored by Reset.
        Base.GetInit().GetWindow("Panel-1v1-Play").SendMessage("Reset", m_Data, SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetWindow("Panel-1v1-ReadyToGo").SetActive(true);
        Base.GetInit().GetWindow("Panel-1v1-ReadyToGo").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }
}
