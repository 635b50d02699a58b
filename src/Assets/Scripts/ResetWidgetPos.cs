/*
 * Lays out a row of activity buttons once a second while enabled. Each button is shown or hidden
 * based on player or activity state, and each shown button is moved onto the next free anchor in
 * m_PosList, so hidden buttons leave no gaps. The order is first charge, level prize, invest,
 * prize center; the IPhone button is always hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResetWidgetPos : MonoBehaviour {

    public GameObject m_Button_FirstCharge;
    public GameObject m_Button_IPhone;
    public GameObject m_Button_PrizeCenter;
    public GameObject m_Button_LevelPrize;
    public GameObject m_Button_Invest;
    /// <summary>
    /// Anchor objects whose positions are copied onto the buttons. Slots are used from index 4 on,
    /// so with all four buttons shown, indices 4 to 7 must exist.
    /// </summary>
    public List<GameObject> m_PosList = new List<GameObject>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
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
        // Index of the next anchor to use. It advances only when a button is shown; for example,
        // with only invest and prize center shown, they take anchors 4 and 5.
        int nSession = 4;

        // 充值奖励
        if (Singleton<PlayerHelper>.InStance().mLadiesWealFlag.Contains(5000) && Singleton<PlayerHelper>.InStance().mLadiesWealFlag.Contains(5001))
        {
            // The first-charge button disappears only once both 5000 and 5001 are in
            // mLadiesWealFlag. If either is missing, it stays visible and takes a slot.
            m_Button_FirstCharge.SetActive(false);
        }
        else
        {
            m_Button_FirstCharge.SetActive(true);
            m_Button_FirstCharge.transform.position = m_PosList[nSession].transform.position;
            nSession++;
        }

        // 兑换奖励
        m_Button_IPhone.SetActive(false);

        // 玩乐礼包
        bool bLevelPrizeOpen = false;

        ActivityCtx ctx1 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_MissionGift);
        if (ctx1 == null)
        {
            bLevelPrizeOpen = false;
        }
        else
        {
            bLevelPrizeOpen = true;
        }

        if (bLevelPrizeOpen)
        {
            m_Button_LevelPrize.SetActive(true);
            m_Button_LevelPrize.transform.position = m_PosList[nSession].transform.position;
            nSession++;
        }
        else
        {
            m_Button_LevelPrize.SetActive(false);
        }

        // 投资计划
        bool bInvestOpen = false;

        ActivityCtx ctx2 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Invest);
        if (ctx2 == null)
        {
            bInvestOpen = false;
        }
        else
        {
            bInvestOpen = true;
        }

        if (bInvestOpen)
        {
            m_Button_Invest.SetActive(true);
            m_Button_Invest.transform.position = m_PosList[nSession].transform.position;
            nSession++;
        }
        else
        {
            m_Button_Invest.SetActive(false);
        }

        // 奖品中心
        if (GameData.m_PrizeCenter.Count > 0)
        {
            m_Button_PrizeCenter.SetActive(true);
            m_Button_PrizeCenter.transform.position = m_PosList[nSession].transform.position;
            nSession++;
        }
        else
        {
            m_Button_PrizeCenter.SetActive(false);
        }
    }
}
