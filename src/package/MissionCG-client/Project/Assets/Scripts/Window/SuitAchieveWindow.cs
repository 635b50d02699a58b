/*
 * Builds a horizontal strip of suit achievement elements and filters it by label. GetElementMax
 * counts table entries per label and returns the largest count, so Start instantiates just enough
 * elements for the fullest label. Reset stores the chosen label, and RefreshElement shows one
 * element per matching entry and hides the rest. The scroll bounds go out through SetMaxLeft,
 * SetMinLeft and SetDest_X messages to other components on this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuitAchieveWindow : MonoBehaviour
{
    public GameObject m_Title_Label;
    public GameObject m_Element_Prefab;
    public GameObject m_PosObj;

    private float m_ftLeft      = -510.0f;
    private float m_ftTop       = 696.0f;
    private float m_ftHSpace    = 540.0f;

    private float m_ftMinLeft;
    private float m_ftMaxLeft;
    private float m_ftDest_X;
    private int m_nElementNum   = 200;
    private int m_nElementNumPerPage = 2;

    private int m_nType;
    /// <summary>
    /// Only labels 0 through 29 are counted; any other label is ignored. Example: labels 1, 1 and 2
    /// give counts of 2 and 1, so the result is 2. An empty table gives 0.
    /// </summary>
    public static int GetElementMax()
    {
        int m_nRet = 0;
        List<int> m_TemplateNum = new List<int>();
        for (int i = 0; i < 30; ++i)
        {
            m_TemplateNum.Add(0);
        }

        List<int> mSortList = new List<int>(SuitHornorHelper.InStance().mSuitHornorTle.Keys);

        for (int i = 0; i < mSortList.Count; i++)
        {
            int nLabel = SuitHornorHelper.InStance().mSuitHornorTle[mSortList[i]].label;
            if (nLabel >= 0 && nLabel < m_TemplateNum.Count)
            {
                ++m_TemplateNum[nLabel];
            }
        }

        for (int i = 0; i < m_TemplateNum.Count; ++i)
        {
            if (m_nRet < m_TemplateNum[i])
            {
                m_nRet = m_TemplateNum[i];
            }
        }

        return m_nRet;
    }

    List<GameObject> m_ElementList = new List<GameObject>();
	// Use this for initialization
	void Start ()
    {
        m_Title_Label.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50246);

        // Layout values are scaled by 0.001041667. For example, the left edge of -510 becomes
        // about -0.531 and the spacing of 540 becomes 0.5625.
        float m_ftX = m_ftLeft * 0.001041667f;
        float m_ftY = m_ftTop * 0.001041667f;
        float m_ftS = m_ftHSpace * 0.001041667f;

        m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f, 0.0f);

        m_ftMaxLeft = m_ftLeft * 0.001041667f;
        // The maximum left position and the starting target both equal the scaled left edge.
        SendMessage("SetMaxLeft", m_ftMaxLeft, SendMessageOptions.DontRequireReceiver);

        m_ftDest_X = m_ftLeft * 0.001041667f;
        SendMessage("SetDest_X", m_ftDest_X, SendMessageOptions.DontRequireReceiver);

        m_nElementNum = GetElementMax();        
        for (int i = 0; i < m_nElementNum; ++i )
        {            
            // Each element starts one spacing to the right of the previous one and is parented
            // under m_PosObj, so moving that object moves the whole strip.
            GameObject m_Element = GameObject.Instantiate(m_Element_Prefab, new Vector3(m_ftX, m_ftY, 0.0f), Quaternion.identity) as GameObject;
            m_Element.transform.parent = m_PosObj.transform;

            // The index passed to the element is 1-based, while the object name is 0-based.
            m_Element.SendMessage("SetIndex", i + 1, SendMessageOptions.DontRequireReceiver);
            m_Element.gameObject.name = string.Format("element-{0}", i);

            m_ftX += m_ftS;
            m_ElementList.Add(m_Element);
        }
        // Uses whatever label m_nType holds. If Reset arrived before Start, the element list was
        // still empty at that time, so this call is the one that fills the elements.
        RefreshElement();
	}

    void Reset(int nType)
    {
        m_nType = nType;
        RefreshElement();
    }

    void RefreshElement()
    {
        List<SuitHornor> m_Array = new List<SuitHornor>();
        List<int> m_Keys = new List<int>(SuitHornorHelper.InStance().mSuitHornorTle.Keys);
        for (int i = 0; i < m_Keys.Count; ++i)
        {
            if (m_nType == SuitHornorHelper.InStance().mSuitHornorTle[m_Keys[i]].label)
            {
                m_Array.Add(SuitHornorHelper.InStance().mSuitHornorTle[m_Keys[i]]);
            }
        }
        
        // Example: 5 matching entries at 2 per page give a minimum 0.5625 × 3 ≈ 1.69 below the
        // maximum. With 2 or fewer entries the result would exceed the maximum, so it is clamped
        // and the strip cannot scroll.
        m_ftMinLeft = m_ftMaxLeft - m_ftHSpace * 0.001041667f * (m_Array.Count - m_nElementNumPerPage);
        if (m_ftMinLeft > m_ftMaxLeft)
            m_ftMinLeft = m_ftMaxLeft;
        SendMessage("SetMinLeft", m_ftMinLeft, SendMessageOptions.DontRequireReceiver);

        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            if (i >= m_Array.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetData", m_Array[i], SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Forwards Close to every element so that each one hides its displayed suit.
    /// </summary>
    void Close()
    {
        for (int i = 0; i < m_ElementList.Count; ++i )
        {
            m_ElementList[i].SendMessage("Close", SendMessageOptions.DontRequireReceiver);
        }
    }
}
