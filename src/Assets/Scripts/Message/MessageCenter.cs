/*
 * Shows the messages in GameData.m_MessageCenter as a scrolling column of pooled rows. Start
 * places the container, sends the top scroll bounds to this GameObject and creates the row pool
 * once. RefreshElement runs after Start and on every enable: it fills rows from the newest entry
 * down and reports the scroll limit through SetMaxTop. These messages use DontRequireReceiver, so
 * nothing happens if no component handles them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageCenter : MonoBehaviour
{
    #region Variable
    public GameObject m_Element_Prefab = null;
    public GameObject m_PosObj = null;

    List<GameObject> m_ElementList = new List<GameObject>();

    /// <summary>
    /// Layout values, each multiplied by 0.001041667 before use: m_ftTop 450 becomes about 0.469,
    /// and m_ftVSpace 220 becomes about 0.229 between rows.
    /// </summary>
    float m_ftLeft = -470;
    float m_ftTop = 450;
    float m_ftVSpace = 220;
    /// <summary>
    /// Size of the row pool; if there are more messages than this, only the first 50 after reversal
    /// get a row.
    /// </summary>
    int m_nElementNum = 50;

    float m_ftMinTop = 0.0f;
    float m_ftMaxTop = 0.0f;
    float m_ftDest_Y = 0.0f;
    /// <summary>
    /// Rows counted as visible at once; the list can only scroll once the message count exceeds
    /// this.
    /// </summary>
    int m_nElementNumPerPage = 4;
    #endregion

    // Use this for initialization
    void Start()
    {
        float fLeft = m_ftLeft * 0.001041667f;
        float fTop = m_ftTop * 0.001041667f;
        float fVSpace = m_ftVSpace * 0.001041667f;

        m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f, 0.0f);

        m_ftMinTop = m_ftTop * 0.001041667f;
        SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
        m_ftDest_Y = m_ftTop * 0.001041667f;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);

        for (int i = 0; i < m_nElementNum; ++i)
        {
            GameObject go = (GameObject)Instantiate(m_Element_Prefab, new Vector3(fLeft, fTop, 0), Quaternion.identity);
            // Assigning transform.parent keeps the world position, so the first row sits at the
            // container's origin and each later row is fVSpace lower.
            go.transform.parent = m_PosObj.transform;
            fTop -= fVSpace;
            m_ElementList.Add(go);
        }

        RefreshElement();
    }

    /// <summary>
    /// On first activation Unity calls OnEnable before Start, while the pool is still empty, so
    /// this refresh fills nothing and Start refreshes again; later enables pick up new messages.
    /// </summary>
    void OnEnable()
    {
        RefreshElement();
    }

    void Reset()
    {
    }

    void RefreshElement()
    {
        // Works on a copy so that reversing leaves GameData.m_MessageCenter in its own order;
        // after Reverse, the last stored entry lands in the top row.
        List<LadiesTidings> list = new List<LadiesTidings>();
        for (int i = 0; i < GameData.m_MessageCenter.Count; ++i)
        {
            list.Add(GameData.m_MessageCenter[i]);
        }
        list.Reverse();

        // Each message past the first four adds one row height of scroll. Example: 10 messages
        // give 0.469 + 0.229 × 6 ≈ 1.844; with four or fewer, the result is at or below the
        // minimum and is clamped to it.
        m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * ((float)list.Count - (float)m_nElementNumPerPage);
        if (m_ftMaxTop < m_ftMinTop)
        {
            m_ftMaxTop = m_ftMinTop;
        }

        SendMessage("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);

        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            if (i >= list.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetData", list[i], SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
