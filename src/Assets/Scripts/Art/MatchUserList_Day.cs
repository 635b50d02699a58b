/*
 * Lists daily ranking entries as a scrolling column of pooled rows. Start creates 50 hidden rows
 * spaced 150 units apart under m_PosObj, reports the scaled top limit and target to other
 * components on this GameObject, then applies the stored list through SetData. SetData scrolls
 * back to the top, hands each entry to one row via SetTaxisData, hides the remaining rows and
 * reports the bottom limit.
 */
using static WeekTaxisWindow;
using System;
using UnityEngine;
using System.Collections.Generic;

public class MatchUserList_Day : MonoBehaviour 
{
    public GameObject m_Element_Prefab;
    public GameObject m_PosObj;

    private float m_ftMaxTop;
    private float m_ftDest_Y;
    private List<TaxisData> m_Data = new List<TaxisData>();

    // ======  数据给出的几个参数
    private List<GameObject> m_ElementList = new List<GameObject>();
    private int m_nElementNum = 50;
    private float m_ftVSpace = 150;
    private int m_nElementNumPerPage = 10;
    private float m_ftMinTop = 820;

	// Use this for initialization
	void Start () 
    {
        // 初始化所有SubElement位置
        Vector3 curpos = m_PosObj.transform.position;
        float ftVSpace = m_ftVSpace * 0.001041667f;

        for (int i = 0; i < m_nElementNum; ++i )
        {
            GameObject go = (GameObject)Instantiate(m_Element_Prefab, curpos, Quaternion.identity);
            go.transform.parent = m_PosObj.transform;
            go.SendMessage("SetIndex", i + 1, SendMessageOptions.DontRequireReceiver);
            curpos.y -= ftVSpace;
            m_ElementList.Add(go);
        }

        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            m_ElementList[i].SetActive(false);
        }

        m_ftMinTop *= 0.001041667f;
        SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
        m_ftDest_Y = m_ftMinTop;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);

        // A list given to SetData before Start finds no rows to fill. Applying the stored list
        // again here shows it once the rows exist.
        SetData(m_Data);
	}

    void SetData(List<TaxisData> data)
    {
        // Only the reference is kept; the caller's list is not copied.
        m_Data = data;
        m_ftDest_Y = m_ftMinTop;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);
        SendMessage("ResetForce", SendMessageOptions.DontRequireReceiver);
        Vector3 curPos = m_PosObj.transform.position;
        curPos.y = m_ftDest_Y;
        m_PosObj.transform.position = curPos;

        for (int i = 0; i < m_ElementList.Count; ++i )
        {
            if (i >= m_Data.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetTaxisData", m_Data[i], SendMessageOptions.DontRequireReceiver);
            }
        }

        // Ten rows fit on a page. For example, 25 entries give 0.8542 + 0.15625 * 15 ≈ 3.198, and
        // 10 or fewer entries are clamped to the minimum.
        m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * (m_Data.Count - m_nElementNumPerPage);
        if (m_ftMaxTop < m_ftMinTop)
        {
            m_ftMaxTop = m_ftMinTop;
        }

        SendMessage("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);
    }
}
