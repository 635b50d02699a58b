/*
 * Runs the contest rating screen. It fetches a random contestant, shows the contestant's avatar
 * and name, and lets the player rate them. It also tracks free votes, a refill countdown and
 * rating progress toward a prize. Reset clears local state and calls GetOneBeautyData, whose OK
 * reply goes out as SetBeautyData and SetAinData messages. SetBeautyData redraws the shared girl
 * model, and SetAinData syncs the vote counters and timer. Mark posts a rating for the current
 * contestant and on success fetches the next one. Update counts the refill timer down every frame.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ScoreMatchWindow : MonoBehaviour
{
    public GameObject						    m_Title_Label;
    public GameObject 							m_UserNameLabel;
    /// <summary>
    /// Holds the seconds left until the next free vote. SetAinData sets it from the server's time,
    /// and Update counts it down.
    /// </summary>
    private float 								m_ftTime;
    public GameObject 							m_Vote_Label;
    public GameObject 							m_Label_CountDown;
    public GameObject							m_Label_Progress;
    public GameObject							m_Button_GetPrize;
    /// <summary>
    /// Holds the current contestant. An empty strUid means no contestant is ready, and Mark ignores
    /// clicks then.
    /// </summary>
    private WeekTaxisWindow.TaxisData 			m_Data = new WeekTaxisWindow.TaxisData();
    /// <summary>
    /// Holds the vote counters: free votes left, ratings used toward the prize and the refill time.
    /// </summary>
    private SCRetBeautyLady 					m_AinData = new SCRetBeautyLady();
    //******************************************************************************
    void Start()
    {
        m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50642);
    }
    //******************************************************************************
    void Update()
    {
        m_ftTime -= Time.deltaTime;
        // When the timer runs out, it restarts at AinVoteTime.ResetTime and grants one free vote,
        // capped at AinMaxVoteCount.MaxCount. This changes only the local copy until the server
        // sends new counts.
        if (m_ftTime < 0)
        {
            m_ftTime = (Int32)AinVoteTime.ResetTime;
            m_AinData.free++;
            if (m_AinData.free > (Int32)AinMaxVoteCount.MaxCount)
            {
                m_AinData.free = (Int32)AinMaxVoteCount.MaxCount;
            }
        }

        String strFree = string.Empty;
        strFree += string.Format("{0}/10", m_AinData.free);
        strFree += Singleton<LanguageHelper>.InStance().FindLanguage(50643);
        m_Vote_Label.GetComponent<UILabel>().text = strFree;


        // Example: 125.7 seconds gives 2 minutes and (int)5.7 = 5 seconds, which the zero-padding
        // branch shows as 2:05.
        Int32 lMin = (Int32)(m_ftTime / 60);
        Int32 lSec = (Int32)(m_ftTime % 60);

        if (lSec >= 10)
        {
            m_Label_CountDown.GetComponent<UILabel>().text = string.Format("{0}:{1}", lMin, lSec);
        }
        else
        {
            m_Label_CountDown.GetComponent<UILabel>().text = string.Format("{0}:0{1}", lMin, lSec);
        }

        // At the cap, the countdown text is replaced by full, while the timer keeps running and
        // refills stay capped.
        if (m_AinData.free >= (Int32)AinMaxVoteCount.MaxCount)
        {
            m_Label_CountDown.GetComponent<UILabel>().text = "full";
        }
    }
    //******************************************************************************
	private void GetOneBeautyData()
	{
        CSAskABeautyLady reqCtx   = new CSAskABeautyLady();
        reqCtx.uid                = Singleton<PlayerHelper>.InStance().mUID;

        UnityHttpHelper.InStance().Post(reqCtx, (Int32)TimeOutDefine.NormalReqTimeOut, delegate(JObject respctx)
        {
             // All fields are read from the reply before the result is checked, but only an OK
             // reply uses them.
             Int32  nFlag   = (Int32)respctx["result"];
             String strUid  = (String)respctx["uid"];
             String strName = (String)respctx["name"];
             String strAvt  = (String)respctx["avt"];
             Int32  free    = (Int32)respctx["free"];
             Int32  use     = (Int32)respctx["use"];
             Int32  time    = (Int32)respctx["time"];

             DebugLogManager.Log("请求随机参赛选手,操作结果:"+nFlag);
             DebugLogManager.Log("获取到选手信息:" + strUid + "  "+strName + "  "+strAvt);
             DebugLogManager.Log("自身评审信息:" + free + "  " + use + "  "+time);
             if (nFlag == (Int32)ROError.OK)
             {
                 WeekTaxisWindow.TaxisData data = new WeekTaxisWindow.TaxisData();
                 data.strUid = strUid;
                 data.strName = strName;
                 data.avtData = GameData.String_To_AvtData(strAvt);
                 SCRetBeautyLady ainData = new SCRetBeautyLady();
                 ainData.free = free;
                 ainData.use = use;
                 ainData.time = time;

                 // The data go by message to the Panel-Attire-Mark window, to handlers named
                 // SetBeautyData and SetAinData, which this class defines.
                 Base.GetInit().GetWindow("Panel-Attire-Mark").SendMessage("SetBeautyData", data, SendMessageOptions.DontRequireReceiver);
                 Base.GetInit().GetWindow("Panel-Attire-Mark").SendMessage("SetAinData",ainData,SendMessageOptions.DontRequireReceiver);
             }
             else if (nFlag == (Int32)ROError.Err_Beauty_CanNot_Eva_Self)
             {
                 Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
                 Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50644), SendMessageOptions.DontRequireReceiver);
                 return;
             }
             else if (nFlag == (Int32)ROError.Err_Beauty_CanNot_Eva_Same)
             {
                 Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
                 Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50645), SendMessageOptions.DontRequireReceiver);
                 return;
             }
             else if (nFlag == (Int32)ROError.Err_Beauty_Not_Open) 
             {
                 Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
                 Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50646), SendMessageOptions.DontRequireReceiver);
                 return;
             }
             else
             {
                 GameData.ShowNotice(nFlag);
             }
             return;
        });
	}
    //******************************************************************************
    private void Reset()
    {
        // Clearing strUid blocks Mark until a contestant arrives. The counters stay at zero until
        // SetAinData supplies values.
        m_Data.strUid = string.Empty;
        m_Data.strName = string.Empty;
        m_AinData.free = 0;
        m_AinData.use = 0;
        m_AinData.time = 0;
        m_UserNameLabel.GetComponent<UILabel>().text = string.Empty;

        GetOneBeautyData();
    }
    //******************************************************************************
    void SetBeautyData(WeekTaxisWindow.TaxisData data)
    {
        m_Data = data;
        RefreshGirl();
    }
    //******************************************************************************
    void SetAinData(SCRetBeautyLady data)
    {
        m_AinData = data;   
        // Every sync restarts the refill countdown from the server's remaining time.
        m_ftTime  = m_AinData.time;

        String strProgress = string.Empty;
        // The progress text shows use out of 20. The prize collider opens once use reaches
        // AinGetTargetUseNum.UseNum. The button is toggled off and on so its components run
        // OnDisable and OnEnable with the new collider state.
        strProgress += string.Format("{0}/20", m_AinData.use);
        strProgress += Singleton<LanguageHelper>.InStance().FindLanguage(50647);
        m_Label_Progress.GetComponent<UILabel>().text = strProgress;


        if (m_AinData.use >= (Int32)AinGetTargetUseNum.UseNum)
        {
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false;
        }

        m_Button_GetPrize.SetActive(false);
        m_Button_GetPrize.SetActive(true);
    }
    //******************************************************************************
    void GetPrize()
    {
        // Resets only the local progress and disables the button; this method sends no request.
        m_AinData.use = 0;

        String strProgress = string.Empty;
        strProgress += string.Format("{0}/20", m_AinData.use);
        strProgress += Singleton<LanguageHelper>.InStance().FindLanguage(50647);
        m_Label_Progress.GetComponent<UILabel>().text = strProgress;

        m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false;
        m_Button_GetPrize.SetActive(false);
        m_Button_GetPrize.SetActive(true);
    }
    //******************************************************************************
    void RefreshGirl()
    {
        // Messages go to the shared girl model in this order: hide everything, apply the new
        // avatar data, then show it.
        Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Reset", m_Data.avtData, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);

        m_UserNameLabel.GetComponent<UILabel>().text = m_Data.strName;
    }
    //******************************************************************************
    void Mark(EMissionEvaLV eLv)
    {
        // A rating needs a loaded contestant and at least one free vote. Without free votes, a
        // confirm window opens and no request is sent.
        if (m_Data.strUid.Length == 0)
        {
            return;
        }
        else if (m_AinData.free <= 0)
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50648), SendMessageOptions.DontRequireReceiver);
            return;
        }

        CSAskBeautyLadyEva reqCtx = new CSAskBeautyLadyEva();
        reqCtx.uid = Singleton<PlayerHelper>.InStance().mUID;    
        reqCtx.oid = m_Data.strUid;                 
        // The rating level enum is sent as its integer value.
        reqCtx.eva = (Int32)eLv;                   

        UnityHttpHelper.InStance().Post(reqCtx, (Int32)TimeOutDefine.NormalReqTimeOut, delegate(JObject resp)
        {
             Int32 nFlag = (Int32)resp["result"];      
             Int32 eva = (Int32)resp["eva"];      
             Int32 free = (Int32)resp["free"];       
             Int32 time = (Int32)resp["time"];       
             UnityEngine.Debug.Log("评价操作结果:" + nFlag +" 评价信息:"+eva+" "+free + " " + time);
             if (nFlag == (Int32)ROError.OK)
             {
                 // On success a tip is shown, the next contestant is fetched and the
                 // rater-complete event fires. The free count in the reply is only logged here.
                 Base.GetInit().GetWindow("Panel-NewbieTipWindow").SetActive(true);
                 Base.GetInit().GetWindow("Panel-NewbieTipWindow").SendMessage("Reset", "评价成功", SendMessageOptions.DontRequireReceiver);

                 GetOneBeautyData();

                 //触发选拔赛 评审美眉
                 Singleton<GameEventDispatcher>.InStance().OnActiveEvent(EGameActionDefine.EACTION_EVENT_BEAUTYCONTEST_RATERCOMPLETE, 0, 0);
             }
             else
             {
                 GameData.ShowNotice(nFlag);
             }
             return;
        });
        // strUid is cleared as soon as the request is posted, not when the reply arrives. Further
        // clicks hit the guard at the top until GetOneBeautyData delivers a new contestant. This
        // method fetches the next contestant only after an OK reply.
        m_Data.strUid = string.Empty;
    }
    //******************************************************************************
}
