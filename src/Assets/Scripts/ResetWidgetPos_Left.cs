/*
 * Arranges the left-side event buttons once a second while enabled. Each button is tied to one
 * activity type looked up through ActivitiesHelper. An active one is shown and snapped to the next
 * anchor in m_PosList, and an absent one is hidden, so visible buttons pack together in a fixed
 * order: group buy, new year, sweet day, Const, make-rate, online gift. The online-gift button
 * also needs OnlineGiftHelper to find a gift for its current mOnlineGiftSession.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResetWidgetPos_Left : MonoBehaviour {

    public GameObject m_Button_GroupBuy;
    public GameObject m_Button_NewYear;
    public GameObject m_Button_SweetDay;
    public GameObject m_Button_Const;
    public GameObject m_Button_MakeRate;

    public GameObject m_Button_OnLineGift;

    /// <summary>
    /// Anchors are used from index 3 upward. With all six buttons showing, indices 3 to 8 are read,
    /// so the list needs at least nine entries.
    /// </summary>
    public List<GameObject> m_PosList = new List<GameObject>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnEnable()
    {
        InvokeRepeating("RemoveWidget", 0.0f, 1.0f);
    }

    void OnDisable()
    {
        CancelInvoke("RemoveWidget");
    }

    void RemoveWidget()
    {
        // Slot counter that starts at anchor 3 and advances once per shown button. For example, if
        // only the new year and online gift activities are open, they land on anchors 3 and 4.
        int nSession = 3;

        // 好友助力活动
        bool bFriendHelpOpen = false;

        // Each block below follows one pattern: a null FindActivity result hides the button, and
        // any other result shows it and uses up a slot.
        ActivityCtx ctx3 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_BeautyGroup);
        if (ctx3 == null)
        {
            bFriendHelpOpen = false;
        }
        else
        {
            bFriendHelpOpen = true;
        }

        if (bFriendHelpOpen)
        {
            m_Button_GroupBuy.SetActive(true);
            m_Button_GroupBuy.transform.position = m_PosList[nSession].transform.position;
            nSession++;
        }
        else
        {
            m_Button_GroupBuy.SetActive(false);
        }

        // 新年-打年兽
        bool bNewYearOpen = false;

        ActivityCtx ctx4 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_SpringFestival);
        if (ctx4 == null)
        {
            bNewYearOpen = false;
        }
        else
        {
            bNewYearOpen = true;
        }

        if (bNewYearOpen)
        {
            m_Button_NewYear.SetActive(true);
            m_Button_NewYear.transform.position = m_PosList[nSession].transform.position;
            nSession++;
        }
        else
        {
            m_Button_NewYear.SetActive(false);
        }

        // 情人节-写情书
        bool bLoveDayOpen = false;

        ActivityCtx ctx5 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Valentine);
        if (ctx5 == null)
        {
            bLoveDayOpen = false;
        }
        else
        {
            bLoveDayOpen = true;
        }

        if (bLoveDayOpen)
        {
            m_Button_SweetDay.SetActive(true);
            m_Button_SweetDay.transform.position = m_PosList[nSession].transform.position;
            nSession++;
        }
        else
        {
            m_Button_SweetDay.SetActive(false);
        }

        // 星座活动
        bool bAiresOpen = false;

        ActivityCtx ctxAire = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Aires);
        if ( ctxAire == null )
        {
            bAiresOpen = false;
        }
        else
        {
            bAiresOpen = true;
        }

        if ( bAiresOpen )
        {
            m_Button_Const.SetActive(true);
            m_Button_Const.transform.position = m_PosList[nSession].transform.position;
            nSession++;
        }
        else
        {
            m_Button_Const.SetActive(false);
        }

        // 制衣返利
        bool bMakeRateOpen = false;

        ActivityCtx ctx6 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_MakeCloth);
        if (ctx6 == null)
        {
            bMakeRateOpen = false;
        }
        else
        {
            bMakeRateOpen = true;
        }

        if (bMakeRateOpen)
        {
            m_Button_MakeRate.SetActive(true);
            m_Button_MakeRate.transform.position = m_PosList[nSession].transform.position;
            nSession++;
        }
        else
        {
            m_Button_MakeRate.SetActive(false);
        }

        // 在线奖励
        bool bOnlineGiftOpen = false;

        ActivityCtx ctx7 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_OnlineGift);
        if (ctx7 == null)
        {
            bOnlineGiftOpen = false;
        }
        else
        {
            // An open online-gift activity is not enough. The helper must also return a gift for
            // the current session; otherwise the button is hidden.
            OnlineGift onlineGift = Singleton<OnlineGiftHelper>.InStance().FindOnlineGift(Singleton<OnlineGiftHelper>.InStance().mOnlineGiftSession);
            if (onlineGift == null)
            {
                bOnlineGiftOpen = false;
            }
            else
            {
                bOnlineGiftOpen = true;
            }
        }

        if (bOnlineGiftOpen)
        {
            m_Button_OnLineGift.SetActive(true);
            m_Button_OnLineGift.transform.position = m_PosList[nSession].transform.position;
            nSession++;
        }
        else
        {
            m_Button_OnLineGift.SetActive(false);
        }
    }
}
