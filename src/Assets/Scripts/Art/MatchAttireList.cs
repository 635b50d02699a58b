/*
 * Shows the garments and accessories of one ranked outfit as a scrolling column of rows. Start
 * builds a fixed pool of hidden rows under m_PosObj and reports the scaled top limit and target to
 * other components on this GameObject through SetMinTop and SetDest_Y. SetAttire then scrolls back
 * to the top, gives each of the outfit's item IDs to a row and reports the bottom limit with
 * SetMaxTop.
 */
using static WeekTaxisWindow;
using System;
using UnityEngine;
using System.Collections.Generic;

public class MatchAttireList : MonoBehaviour 
{
    public GameObject m_Element_Prefab;
    public GameObject m_PosObj;

    private float m_ftMaxTop;
    private float m_ftDest_Y;
    private List<int> m_Data = new List<int>();

    // ======  数据给出的几个参数
    private List<GameObject> m_ElementList = new List<GameObject>();
    /// <summary>
    /// Pool size. SetAttire collects at most 15 IDs (seven clothing slots plus eight accessory
    /// slots), so every collected item gets a row.
    /// </summary>
    private int m_nElementNum = 20;
    private float m_ftVSpace = 320;
    private int m_nElementNumPerPage = 5;
    private float m_ftMinTop = 820;

	// Use this for initialization
	void Start () 
    {
        // 初始化所有SubElement位置
        Vector3 curpos = m_PosObj.transform.position;
        // Row spacing after scaling: 320 * 0.001041667 ≈ 0.3333 between rows.
        float ftVSpace = m_ftVSpace * 0.001041667f;

        for (int i = 0; i < m_nElementNum; ++i )
        {
            GameObject go = (GameObject)Instantiate(m_Element_Prefab, curpos, Quaternion.identity);
            go.transform.parent = m_PosObj.transform;
            // Rows are numbered from 1, not 0.
            go.SendMessage("SetIndex", i + 1, SendMessageOptions.DontRequireReceiver);
            curpos.y -= ftVSpace;
            m_ElementList.Add(go);
        }

        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            m_ElementList[i].SetActive(false);
        }

        // The minimum is scaled only here, so SetAttire expects Start to have run first: 820
        // becomes about 0.8542.
        m_ftMinTop *= 0.001041667f;
        SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
        m_ftDest_Y = m_ftMinTop;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);
	}

    void SetAttire(TaxisData data)
    {
        // Each new outfit starts at the top: the target, the scroll force and the container's
        // actual position are all reset.
        m_ftDest_Y = m_ftMinTop;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);
        SendMessage("ResetForce", SendMessageOptions.DontRequireReceiver);
        Vector3 curPos = m_PosObj.transform.position;
        curPos.y = m_ftDest_Y;
        m_PosObj.transform.position = curPos;

        m_Data.Clear();
        // Only slots with a positive ID are listed, in a fixed order: hair and clothes first, then
        // the accessory slots.
        if (data.avtData.nHair_ID > 0)
        {
            m_Data.Add(data.avtData.nHair_ID);
        }
        if (data.avtData.nOnePieceDress_ID > 0)//连衣裙
        {
            m_Data.Add(data.avtData.nOnePieceDress_ID);
        }
        if (data.avtData.nCoat_ID > 0)//外套
        {
            m_Data.Add(data.avtData.nCoat_ID);
        }
        if (data.avtData.nUpDress_ID > 0)//上衣
        {
            m_Data.Add(data.avtData.nUpDress_ID);
        }
        if (data.avtData.nDownDress_ID > 0)//裤子
        {
            m_Data.Add(data.avtData.nDownDress_ID);
        }
        if (data.avtData.nStocking_ID > 0)//袜子
        {
            m_Data.Add(data.avtData.nStocking_ID);
        }
        if (data.avtData.nShoes_ID > 0)//鞋子
        {
            m_Data.Add(data.avtData.nShoes_ID);
        }
        if (0 < data.avtData.nDeck_Head_ID)
        {
            m_Data.Add(data.avtData.nDeck_Head_ID);
        }
        if (0 < data.avtData.nDeck_Ear_ID)
        {
            m_Data.Add(data.avtData.nDeck_Ear_ID);
        }
        if (0 < data.avtData.nDeck_Neck_ID)
        {
            m_Data.Add(data.avtData.nDeck_Neck_ID);
        }
        if (0 < data.avtData.nDeck_Hand_ID)
        {
            m_Data.Add(data.avtData.nDeck_Hand_ID);
        }
        if (0 < data.avtData.nDeck_Middle_ID)
        {
            m_Data.Add(data.avtData.nDeck_Middle_ID);
        }
        if (0 < data.avtData.nDeck_Leg_ID)
        {
            m_Data.Add(data.avtData.nDeck_Leg_ID);
        }
        if (0 < data.avtData.nDeck_Other_ID)
        {
            m_Data.Add(data.avtData.nDeck_Other_ID);
        }
        if (0 < data.avtData.nDeck_Bag_ID)
        {
            m_Data.Add(data.avtData.nDeck_Bag_ID);
        }

        // Rows past the collected count are hidden, so rows from an earlier outfit do not stay
        // visible.
        for (int i = 0; i < m_ElementList.Count; ++i )
        {
            if (i >= m_Data.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetAttireID", m_Data[i], SendMessageOptions.DontRequireReceiver);
            }
        }

        // Extra scroll range beyond one page of 5 rows. For example, 8 items give 0.8542 + 0.3333
        // * 3 ≈ 1.8542, while 3 items would fall below the minimum and are clamped to it.
        m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * (m_Data.Count - m_nElementNumPerPage);
        if (m_ftMaxTop < m_ftMinTop)
        {
            m_ftMaxTop = m_ftMinTop;
        }

        SendMessage("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);
    }
}
