/*
 * Animates a row of loading dots: while enabled, every 0.5 s it lights a growing prefix of
 * m_PointList.
 */
using UnityEngine;
using System.Collections.Generic;

public class Loading_Point : MonoBehaviour {
    public List<GameObject> m_PointList = new List<GameObject>();
    int m_nIndex = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnEnable()
    {
        // Starting at -1 makes the first tick, fired immediately, light exactly one dot.
        m_nIndex = -1;
        InvokeRepeating("Point_Act", 0.0f, 0.5f);
    }
    void OnDisable()
    {
        CancelInvoke("Point_Act");
    }
    void Point_Act()
    {
        // The index cycles 0, 1, 2, -1, lighting 1, 2, 3 and then 0 dots, so a full cycle takes 2
        // s. Entries past index 2 are never lit.
        ++m_nIndex;															
        if(m_nIndex>2)
        {
            m_nIndex = -1;
        }
        for(int i=0;i<m_PointList.Count;++i)
        {
            if (i <= m_nIndex)
            {
                m_PointList[i].SetActive(true);
            }
            else
            {
                m_PointList[i].SetActive(false);
            }
        }
    }
}
