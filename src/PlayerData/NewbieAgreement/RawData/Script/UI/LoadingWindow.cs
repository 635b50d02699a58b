/*
 * Shows one of several loading variants and hides itself 60 seconds after the last Reset call.
 * Reset picks the variant by index and restarts the timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingWindow : MonoBehaviour {

    public List<GameObject> m_CaseList = new List<GameObject>();
    float m_ftOpenTime = 0;

    float m_ftDelay = 60;

	void Update () {
        // m_ftOpenTime starts at 0, so if the object is active without a prior Reset, it hides
        // once Time.time passes 60.
        if (m_ftOpenTime + m_ftDelay < Time.time)
        {
            gameObject.SetActive(false);
        }
	}
    void Reset(int nCase)
    {
        m_ftOpenTime = Time.time;
        for (int i = 0; i < m_CaseList.Count; ++i)
        {
            // Only the variant at nCase stays active. A negative or out-of-range nCase hides all
            // of them.
            if (nCase == i)
            {
                m_CaseList[i].SetActive(true);
            }
            else
            {
                m_CaseList[i].SetActive(false);
            }
        }
    }
}
