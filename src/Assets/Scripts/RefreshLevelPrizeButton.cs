/*
 * Counts down the time left on the mission-gift activity in a label. It refreshes once a second
 * while the component is enabled and stops in OnDisable. Without that activity the label is
 * blanked.
 */
using UnityEngine;

public class RefreshLevelPrizeButton : MonoBehaviour {

    public UILabel m_Label_Time;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        this.InvokeRepeating("RefreshUI", 0.0f, 1.0f);
    }

    void OnDisable()
    {
        this.CancelInvoke("RefreshUI");
    }

    void RefreshUI()
    {
        ActivityCtx activity = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_MissionGift);
        if (activity == null)
        {
            m_Label_Time.text = "";
            return;
        }

        // Seconds until the activity ends by the local clock, floored at zero so an ended activity
        // shows 00:00:00 rather than negative digits.
        int nSec = (int)activity.end.Subtract(System.DateTime.Now).TotalSeconds;
        if ( nSec < 0 )
            nSec = 0;

        string str = "";
        // At 86400 s or more, only whole days are shown. Below that, each digit is split off in
        // turn (tens and units of hours, minutes and seconds), so every field keeps two digits;
        // for example, 3725 s gives 01:02:05.
        if (nSec >= 1 * 24 * 60 * 60)
        {
            str += "剩余";
            str += (nSec / (1 * 24 * 60 * 60)).ToString();
            str += "天";
        }
        else
        {
                                                                str += (int)(nSec / (10 * 60 * 60));
            nSec = nSec % (10 * 60 * 60);
            int nHourBit = nSec / (60 * 60);
                                                                str += nHourBit;
            nSec = nSec % (60 * 60);
                                                                str += ":";
            int nMinN = nSec / (10 * 60);
            nSec = nSec % (10 * 60);
                                                                str += nMinN;
            int nMinBit = nSec / 60;
            nSec = nSec % 60;
                                                                str += nMinBit;
                                                                str += ":";
            int nS = nSec / 10;
            nSec = nSec % 10;
                                                                str += nS;
                                                                str += nSec;
        }
        m_Label_Time.text = str;
    }
}
