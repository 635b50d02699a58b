/*
 * Builds a fixed pool of list rows once in Start and fills them from friend data. Scroll limits go
 * to other components on the same object through the SetMinTop, SetMaxTop, SetDest_Y and
 * ResetForce messages.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

public class FriendList : MonoBehaviour
{

    public GameObject m_Element_Prefab;

    public GameObject m_PosObj;

    float m_ftMaxTop = 0.0f;
    float m_ftDest_Y = 0.0f;

    List<SCLadyShopInfo> m_Data = new List<SCLadyShopInfo>();
    List<GameObject> m_ElementList = new List<GameObject>();

    /// <summary>
    /// Pool size: entries in the data past the first 50 get no row.
    /// </summary>
    int m_nElementNum = 50;

    float m_ftVSpace = 50.0f;

    // Use this for initialization
    void Start()
    {
        // Rows are stacked downward from m_PosObj, each about 0.052 units (50 × 0.001041667) below
        // the last, and they start hidden.
        Vector3 v3Pos = m_PosObj.transform.position;
        float ftVSpace = m_ftVSpace * 0.001041667f;

        for (int i = 0; i < m_nElementNum; i++)
        {
            GameObject goEventElement = (GameObject)GameObject.Instantiate(m_Element_Prefab, v3Pos, Quaternion.identity);
            goEventElement.transform.parent = m_PosObj.transform;
            v3Pos.y -= ftVSpace;
            m_ElementList.Add(goEventElement);
        }

        for (int i = 0; i < m_ElementList.Count; i++)
        {
            m_ElementList[i].SetActive(false);
        }

        // Scaled in place here, so SetFriendData sees the scaled value only after Start has run;
        // 195 becomes about 0.203.
        m_ftMinTop *= 0.001041667f;
        SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);

        m_ftDest_Y = m_ftMinTop;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);
    }

    int m_nElementNumPerPage = 8;
    float m_ftMinTop = 195.0f;

    void SetFriendData(List<SCLadyShopInfo> data)
    {
        // Stores the caller's list itself, not a copy.
        this.m_Data = data;

        // Jumps back to the top: the scroll target and m_PosObj's y both become MinTop, and the
        // scroll force is reset.
        m_ftDest_Y = m_ftMinTop;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);

        SendMessage("ResetForce", SendMessageOptions.DontRequireReceiver);
        Vector3 v3 = m_PosObj.transform.position;
        v3.y = m_ftDest_Y;
        m_PosObj.transform.position = v3;



        for (int i = 0; i < m_ElementList.Count; i++)
        {
            if (i >= m_Data.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetFriendData", m_Data[i], SendMessageOptions.DontRequireReceiver);
            }
        }

        // The scroll range covers the rows beyond the 8 visible ones. For example, 20 friends give
        // MinTop + 12 × 0.052 ≈ MinTop + 0.625, and 8 or fewer clamp to MinTop.
        m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * (float)(m_Data.Count - m_nElementNumPerPage);

        if (m_ftMaxTop < m_ftMinTop)
        {
            m_ftMaxTop = m_ftMinTop;
        }

        SendMessage("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);
    }
}
