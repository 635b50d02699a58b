/*
 * Builds a scrolling grid of monthly sign-in reward cells and fills them from
 * MonthlyAttendHelper.mAttendInfos. Start creates 50 cells in rows of 4 under m_PosObj and sends
 * scroll limits through SetMinTop, SetMaxTop and SetDest_Y to other components on this object.
 * OnEnable resets those limits and the position each time the window opens. RefreshElement sizes
 * the scroll range from the entry count and hands entry i to cell i through SetData, hiding cells
 * without an entry. Layout values are multiplied by 0.001041667 before use as world positions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonthPrizeWindow : MonoBehaviour
{
    public UILabel m_Label_Title;
    public GameObject m_Label_Info;

    public GameObject m_Element_Prefab;       //元素

    public GameObject m_PosObj;

    private float m_ftMinTop = 0.0f;
    private float m_ftMaxTop = 0.0f;

    float m_ftDest_Y = 0;

    private List<GameObject> m_ElementList = new List<GameObject>();

    /// <summary>
    /// Example: -380 becomes about -0.396 and 280 about 0.292 after scaling.
    /// </summary>
    private float m_ftLeft = -380;
    private float m_ftTop = 280;
    private float m_ftHSpace = 195f;
    private float m_ftVSpace = 250f;

    /// <summary>
    /// Only this many cells are created, so entries past the 50th are never shown.
    /// </summary>
    private int m_nElementNum = 50;
    private int m_nElementNumPerPage = 4;     //每页显示4个

    //初始化
    void Start()
    {
        m_Label_Title.text = "累计签到奖励";
        m_Label_Info.GetComponent<UILabel>().text = "达到累计登陆天数可以领取奖励，月底清零。";

        float ftLeft = m_ftLeft * 0.001041667f;
        float ftTop = m_ftTop * 0.001041667f;
        float ftHSpace = m_ftHSpace * 0.001041667f;
        float ftVSpace = m_ftVSpace * 0.001041667f;

        m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f, 0);
        m_ftMinTop = m_ftTop * 0.001041667f;
        SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
        //-------------------------------
        m_ftDest_Y = m_ftTop * 0.001041667f;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);
        //-------------------------------
        for (int i = 0; i < m_nElementNum; ++i)
        {
            // Cell i goes to column i % 4 and row i / 4. Example: i 5 is column 1, row 1, at
            // ftLeft + ftHSpace and ftTop - ftVSpace.
            GameObject goElement = GameObject.Instantiate(m_Element_Prefab, new Vector3(ftLeft + i % 4 * ftHSpace, ftTop - i / 4 * ftVSpace, 0), Quaternion.identity) as GameObject;
            goElement.transform.parent = m_PosObj.transform;
            // Cells receive a 1-based index.
            goElement.SendMessage("SetIndex", i + 1, SendMessageOptions.DontRequireReceiver);
            m_ElementList.Add(goElement);
        }
        //-------------------------------
        RefreshElement();
    }
    //---------------------------------------
    void OnEnable()
    {
        //修正下WindowMove 脚本中存储的偏差
        m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f, 0);
        // Unity calls OnEnable before Start on first activation, so this first pass runs with no
        // cells yet and RefreshElement only sets the scroll limit.
        m_ftMinTop = m_ftTop * 0.001041667f;
        SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
        //-------------------------------
        m_ftDest_Y = m_ftTop * 0.001041667f;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);
        //-------------------------------
        SendMessage("ResetForce", SendMessageOptions.DontRequireReceiver);
        //-------------------------------
        if (Singleton<MonthlyAttendHelper>.InStance().mAttendInfos.Count == 0)
        {
            // When no entries are loaded, a request is sent and the callback refreshes the cells
            // once data arrives.
            Singleton<MonthlyAttendHelper>.InStance().OnAskMonthlyAttendContent(resp_MonthPrize => RefreshElement());
        }

        // Refreshes immediately with whatever entries are already loaded.
        RefreshElement();
    }
    //--------------------------------------
    private void RefreshElement()
    {
        // Example: 30 entries give (30 - 4) / 4 = 6.5 rows of 0.2604, about 1.693, so the max top
        // is about 0.292 + 1.693 = 1.984.
        m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * (Singleton<MonthlyAttendHelper>.InStance().mAttendInfos.Count - m_nElementNumPerPage) / 4f;
        // With fewer than 4 entries the raw value falls below the minimum and is clamped, leaving
        // no scroll range.
        if (m_ftMaxTop < m_ftMinTop)
        {
            m_ftMaxTop = m_ftMinTop;
        }
        SendMessage("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);

        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            // Cells beyond the number of entries are hidden, not destroyed.
            if (i >= Singleton<MonthlyAttendHelper>.InStance().mAttendInfos.Count)
            {
                m_ElementList[i].SetActive(false);
                continue;
            }
            m_ElementList[i].SetActive(true);
            m_ElementList[i].SendMessage("SetData", Singleton<MonthlyAttendHelper>.InStance().mAttendInfos[i], SendMessageOptions.DontRequireReceiver);
        }

    }

    //---------------------------------------
    private void Close()
    {
        gameObject.SetActive(false);
        // The window is deactivated before it is removed through DeleteWindow.
        Base.GetInit().DeleteWindow("Panel-MonthPrizeWindow");
    }
}
