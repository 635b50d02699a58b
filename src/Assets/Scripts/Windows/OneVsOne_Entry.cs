/*
 * Entry screen of the 1v1 mode. Each frame, FailCD draws a cooldown overlay for ten seconds after
 * the static start time, which OneVsOne_Fail sets when a match is lost. Starting a match joins
 * directly when the ticket type is 0 or free entries remain; otherwise it opens the star cost
 * window. Close shows a loading overlay and, after a delay, deletes the 1v1 windows and returns to
 * the world map.
 */
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class OneVsOne_Entry : MonoBehaviour
{
    //失败冷却时间
    public GameObject m_CD_Obj;
    //是出现冷却
    static public float m_ftCD_Start_Time = -60 * 60.0f;
    float m_ftCD_Interval = 10.0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        FailCD();
    }

    void FailCD()
    {
        // Despite its name, this is the time elapsed since the start, not the time left.
        float fCdLeft = Time.time - m_ftCD_Start_Time;
        if (fCdLeft > m_ftCD_Interval)
        {
            m_CD_Obj.SetActive(false);
        }
        else
        {
            // The overlay shrinks as time passes: 4 seconds after a failure the fill is 1 - 4/10 =
            // 0.6.
            m_CD_Obj.GetComponent<UISprite>().fillAmount = 1 - fCdLeft / m_ftCD_Interval;
            m_CD_Obj.SetActive(true);
        }
    }

    void Reset()
    {
        Singleton<HeartArenaHelper>.InStance().OnAskHeartMatchTicketInfo(null);
    }

    static private Action<JObject> mo;

    void Close()
    {
        SmallLoading.GetInit().Open(5.0f, true);
        // ToWorldMap runs 1.45 seconds after the loading overlay opens.
        Invoke("ToWorldMap", 1.45f);
    }

    void ToWorldMap()
    {
        Base.GetInit().GetWindow("Panel-1v1-Entry").SetActive(false);

        // Deletes this window and the other listed 1v1, PK and theme panels before the world map
        // is shown and the level changes.
        Base.GetInit().DeleteWindow("Panel-1v1-Entry");
        Base.GetInit().DeleteWindow("Panel-1v1-Prize");
        Base.GetInit().DeleteWindow("Panel-1v1-Play");

        Base.GetInit().DeleteWindow("Panel-1v1-Result");
        Base.GetInit().DeleteWindow("Panel-PK-BG-Ain");
        Base.GetInit().DeleteWindow("Panel-PK-BG-Other");
        Base.GetInit().DeleteWindow("Panel-PrizeTip-1v1");
        Base.GetInit().DeleteWindow("Panel-1v1-Continue");
        Base.GetInit().DeleteWindow("Panel-1v1-Exit");
        Base.GetInit().DeleteWindow("Panel-1v1-FailTip");
        Base.GetInit().DeleteWindow("Panel-1v1-MatchOK");
        Base.GetInit().DeleteWindow("Panel-1v1-PrizeTip");
        Base.GetInit().DeleteWindow("Panel-1v1-ReadyToGo");
        Base.GetInit().DeleteWindow("Panel-1v1-Relive");
        Base.GetInit().DeleteWindow("Panel-1v1-Relive-Cost");
        Base.GetInit().DeleteWindow("Panel-1v1-StarCost");
        Base.GetInit().DeleteWindow("Panel-1v1Taxis");
        Base.GetInit().DeleteWindow("Panel-1v1-RefreshCost");
        Base.GetInit().DeleteWindow("Panel-LoadingWindow");
        Base.GetInit().DeleteWindow("Panel-Cover-To_1v1");
        Base.GetInit().DeleteWindow("Panel-DelayWindow");
        Base.GetInit().DeleteWindow("Panel-ChangeClothing");
        Base.GetInit().DeleteWindow("Panel-Theme-BG");
        Base.GetInit().DeleteWindow("Panel-Theme-UI");
        Base.GetInit().DeleteWindow("Panel-GamingWindow");

        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

        // ChangeLevel is sent to Base only after the world map window is active and reset.
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }

    void Open_Taxis()
    {
        Base.GetInit().GetWindow("Panel-1v1-Entry").SetActive(false);

        //打开排行榜信息
        Base.GetInit().GetWindow("Panel-1v1Taxis").SetActive(true);
        Base.GetInit().GetWindow("Panel-1v1Taxis").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    void Open_StarCostWindow()
    {
        StatAgent.onEvent(((int)StatAgent.EventId.WORLD_MAP_1V1_MATCH).ToString());

        //cover
        Base.GetInit().GetWindow("Panel-Cover-To_1v1").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);

        // A ticket type of 0 or any remaining free count joins straight away; otherwise the player
        // is asked to pay stars first.
        if (Singleton<HeartArenaHelper>.InStance().mTicketType == 0)
        {
            Join_1v1();
        }
        else if (Singleton<HeartArenaHelper>.InStance().mFreeCount > 0)
        {
            Join_1v1();
        }
        else
        {
            Base.GetInit().GetWindow("Panel-1v1-StarCost").SetActive(true);
            Base.GetInit().GetWindow("Panel-1v1-StarCost").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        }

    }

    void Join_1v1()
    {
        Singleton<HeartArenaHelper>.InStance().OnAskJoinHeartArena(delegate(JObject resp)
        {
            int nErr = (int)resp["result"];
            // Result 2 counts as success and leads to the prize window; any other code is passed
            // to GameData.ShowNotice.
            if (nErr == 2) //ok
            {
                Base.GetInit().GetWindow("Panel-1v1-Entry").SetActive(false);

                Base.GetInit().GetWindow("Panel-1v1-Prize").SetActive(true);
                Base.GetInit().GetWindow("Panel-1v1-Prize").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                GameData.ShowNotice(nErr);
            }
        });
    }
}
