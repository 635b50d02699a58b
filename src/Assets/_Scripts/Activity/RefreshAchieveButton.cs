/*
 * Each time the object is enabled, RefreshUI is scheduled with zero delay. It shows the sign when
 * any achievement's progress has reached its target while its prize status is still 0, and hides
 * the sign otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class RefreshAchieveButton : MonoBehaviour {

    public GameObject m_Sign_Obj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        Invoke("RefreshUI", 0f);
    }

    void OnDisable()
    {
    }

    void RefreshUI()
    {
        bool bCanAchieve = false;
        // The keys are copied into a list, and the loop stops at the first achievement that
        // qualifies.
        List<int> listAchieveIDs = new List<int>(AchieveHelper.InStance().mAchieves.Keys);
        for (int i = 0; i < listAchieveIDs.Count; ++i)
        {
            Achieve achieve = AchieveHelper.InStance().mAchieves[listAchieveIDs[i]];

            if (achieve.nProgress >= achieve.nAchieveExpParam )
            {
                if (achieve.status.prize == 0 )
                {
                    bCanAchieve = true;
                    break;
                }
            }
        }

        if (bCanAchieve)
        {
            m_Sign_Obj.SetActive(true);
        }
        else
        {
            m_Sign_Obj.SetActive(false);
        }

    }
}
