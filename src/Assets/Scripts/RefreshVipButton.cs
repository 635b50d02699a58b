/*
 * Every five seconds while enabled, sets a marker object from VipInfoHelper's mVipPrizeFlag. The
 * marker is shown only when the flag equals 1 and hidden for any other value.
 */
using UnityEngine;

public class RefreshVipButton : MonoBehaviour {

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
        if (Singleton<VipInfoHelper>.InStance().mVipPrizeFlag == 1)
        {
            m_Sign_Obj.SetActive(true);
        }
        else
        {
            m_Sign_Obj.SetActive(false);
        }
    }
}
