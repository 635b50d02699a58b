/*
 * Drives a tabbed activity panel whose three lists are parallel by position, so the window, button
 * and red-dot entries at the same index belong to one tab. SetIndex shows that tab's window,
 * stretches its button vertically and hides its red dot, and SetPart or tab 0 send an Open message
 * to the first window. OnEnable rebuilds the red dots from the prize data and records scene entry
 * with StatAgent, and OnDisable records the exit. Close deletes the panel and then drops asset
 * bundles that are no longer in use.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivitiesWindow : MonoBehaviour
{
    public GameObject m_PrizeCenter_Obj;

    public List<GameObject> m_WindowList = new List<GameObject>();  // 具体活动表现面板
    public List<GameObject> m_ButtonList = new List<GameObject>();  // 按钮列表
    public List<GameObject> m_TipList = new List<GameObject>();     // 红点列表

    void Start()
    {

    }

    /// <summary>
    /// An index outside every list hides all windows, resets all buttons to normal scale and leaves
    /// every red dot as it was.
    /// </summary>
    void SetIndex(int nIndex)
    {
        for (int i = 0; i < m_WindowList.Count; i++)
        {
            if (nIndex == i)
            {
                m_WindowList[i].SetActive(true);
            }
            else
            {
                m_WindowList[i].SetActive(false);
            }
        }

        for (int i = 0; i < m_ButtonList.Count; i++)
        {
            if (nIndex == i)
            {
                m_ButtonList[i].transform.localScale = new Vector3(1.0f, 1.1f, 1.0f);
            }
            else
            {
                m_ButtonList[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
        }

        for (int i = 0; i < m_TipList.Count; i++)
        {
            if (nIndex == i)
            {
                m_TipList[i].SetActive(false);
            }
        }

        // Tab 0 is sent Open with -1, while SetPart sends a specific part number to the same
        // window.
        if (nIndex == 0)
        {
            m_WindowList[0].SendMessage("Open", -1, SendMessageOptions.DontRequireReceiver);
        }
    }

    void SetPart(int nPart)
    {
        m_WindowList[0].SendMessage("Open", nPart, SendMessageOptions.DontRequireReceiver);
    }

    void Select_0()
    {
        SetIndex(0);
    }

    void Select_1()
    {
        SetIndex(1);
    }

    void Select_2()
    {
        SetIndex(2);
    }

    void Select_3()
    {
        SetIndex(3);
    }

    void Close()
    {
        Base.GetInit().DeleteWindow("Panel-HuoDong");
        // The clear is not forced, so bundles whose ids GameData.IsUsed still reports are kept
        // loaded.
        ClothingResManager.GetInit().ClearAllAssetBundle();
    }

    void RefreshPrizeCenterUI()
    {
        m_PrizeCenter_Obj.SendMessage("RefreshElement", SendMessageOptions.DontRequireReceiver);
    }
   
    void OnEnable()
    {
        InitTip();

        StatAgent.EntryScene("Huodong");
    }

    void OnDisable()
    {
        StatAgent.QuitScene("Huodong");
    }

    /// <summary>
    /// Indexes 0 to 3 are read directly, so m_TipList needs at least four entries.
    /// </summary>
    void InitTip() 
    {
        m_TipList[0].SetActive(true);                        // 默认入口按钮是显示的
        m_TipList[2].SetActive(false);                       // 默认精彩活动按钮隐藏

        bool bAward = true;
        for (int nIndex = 0; nIndex < Singleton<EnlivenHelper>.InStance().mEnlivenPrizes.Count; nIndex++)
        {
            int nPrizeId = Singleton<EnlivenHelper>.InStance().mEnlivenPrizes[nIndex].id;                           // 取出奖励的id
            // Each prize id picks one bit of mPrizeFlag, for example id 3 gives mask 2^3 = 8, and
            // a result of 0 means that bit is clear.
            int mode = Singleton<EnlivenHelper>.InStance().mPrizeFlag & (int)Mathf.Pow(2, nPrizeId);                // 取出是否领取了位
            // bAward stays true only if no prize has its bit clear while mEnlivenValue has reached
            // its point, and the first such prize ends the scan.
            if (mode == 0 && Singleton<EnlivenHelper>.InStance().mEnlivenValue >= Singleton<EnlivenHelper>.InStance().mEnlivenPrizes[nIndex].point)
            {
                bAward = false;
                break;
            }
        }

        if (bAward)          // 没有可领取的奖励，不显示小红点
        {
            m_TipList[1].SetActive(false);
        }
        else 
        {
            m_TipList[1].SetActive(true);
        }

        // Tip 3 follows whether GameData.m_PrizeCenter holds any entries.
        if (GameData.m_PrizeCenter.Count > 0)
        {
            m_TipList[3].SetActive(true);
        }
        else 
        {
            m_TipList[3].SetActive(false);
        }
    }
}
