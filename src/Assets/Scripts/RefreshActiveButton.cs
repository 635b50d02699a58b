/*
 * Shows or hides a marker object depending on whether an activity-points prize from EnlivenHelper
 * is ready to claim. It re-checks every five seconds while the component is enabled.
 */
using UnityEngine;

public class RefreshActiveButton : MonoBehaviour {

    public GameObject m_Sign_Obj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        this.InvokeRepeating("RefreshUI", 0.0f, 5.0f);
    }

    void OnDisable()
    {
        this.CancelInvoke("RefreshUI");
    }

    void RefreshUI()
    {
        bool enlivenPrizeOk = true;
        for ( int i = 0; i < Singleton<EnlivenHelper>.InStance().mEnlivenPrizes.Count; i++ )
		{
            int nAid = Singleton<EnlivenHelper>.InStance().mEnlivenPrizes[i].id;
            // Claimed prizes are bits in mPrizeFlag at position id; for example, id 3 tests mask
            // 8. A prize is ready when its bit is clear and mEnlivenValue has reached its point
            // threshold, and a single ready prize is enough to show the marker.
            int nEnlivenFlag = Singleton<EnlivenHelper>.InStance().mPrizeFlag & ( int )Mathf.Pow(2.0f, nAid);
            if (nEnlivenFlag == 0 && Singleton<EnlivenHelper>.InStance().mEnlivenValue >= Singleton<EnlivenHelper>.InStance().mEnlivenPrizes[i].point)
            {
                enlivenPrizeOk = false;
                break;
            }
		}

        if (enlivenPrizeOk)
        {
            m_Sign_Obj.SetActive(false);
        }
        else
        {
            m_Sign_Obj.SetActive(true);
        }
    }
}
