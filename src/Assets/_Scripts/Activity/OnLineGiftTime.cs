/*
 * Runs an online-gift countdown: while enabled, ShowTime fires every second, finds the gift for
 * the helper's current session, fixes a deadline whenever the session changes, and renders the
 * remaining time as HH:MM:SS. Once the deadline passes, it enables the prize button's collider and
 * a sign. GetPrize requests the prize for the cached gift ID and redraws afterwards. The gift ID
 * and deadline are static, so they are shared by all instances and survive a disable and
 * re-enable.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class OnLineGiftTime : MonoBehaviour {

    static int m_nCurGiftID = 0;
    static System.DateTime m_CurTime = new System.DateTime();

    public GameObject m_Button_GetPrize;
    public UILabel m_Label_Time;
    public GameObject m_GetSign;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    void OnEnable()
    {
        InvokeRepeating("ShowTime",0f,1f);
    }

    void OnDisable()
    {
        CancelInvoke("ShowTime");
    }

    void ShowTime()
    {
        OnlineGift onlineGift = OnlineGiftHelper.InStance().FindOnlineGift(OnlineGiftHelper.InStance().mOnlineGiftSession);
        if (onlineGift == null)
        {
            m_Label_Time.text = string.Empty;

            // Switching the button off and on after the collider change re-runs its own OnDisable
            // and OnEnable handlers.
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false;
            m_Button_GetPrize.SetActive(false);
            m_Button_GetPrize.SetActive(true);
            return;
        }

        // The deadline is reset only when the session differs from the cached one. With cached ID
        // 0 it uses the helper's remaining time, and later sessions use the gift's full time.
        if( m_nCurGiftID != OnlineGiftHelper.InStance().mOnlineGiftSession )
        {
            if (m_nCurGiftID == 0)
            {
                m_CurTime = System.DateTime.Now.AddSeconds(OnlineGiftHelper.InStance().mOnlineLeftTime);
            }
            else
            { 
                m_CurTime = System.DateTime.Now.AddSeconds(onlineGift.time);
            }

            m_nCurGiftID = OnlineGiftHelper.InStance().mOnlineGiftSession;
        }
        
        int nSecondNeed = (int)m_CurTime.Subtract(System.DateTime.Now).TotalSeconds;
        
        // A passed deadline is clamped to zero, so the text reads 00:00:00.
        if (nSecondNeed < 0)
        {
            nSecondNeed = 0;
        }
        string szTime = string.Empty;
        // Each field is built from two digits. For example, 3725 s gives 0 and 1, leaving 125;
        // then 0 and 2, leaving 5; then 0 and 5, producing "01:02:05".
        szTime += (nSecondNeed / (10 * 3600));
        nSecondNeed %= (10 * 3600);
        szTime += (nSecondNeed / (3600));
        nSecondNeed %= (3600);
        szTime += ":";
        szTime += (nSecondNeed / (60 * 10));
        nSecondNeed %= (60 * 10);
        szTime += (nSecondNeed / 60);
        nSecondNeed %= (60);
        szTime += ":";
        szTime += (nSecondNeed / (10));
        nSecondNeed %= (10);
        szTime += (nSecondNeed);
        m_Label_Time.text = szTime;

        if (System.DateTime.Compare(m_CurTime, System.DateTime.Now) < 0)
        {
            m_Label_Time.text = "领取";
        }

        if (System.DateTime.Compare(m_CurTime, System.DateTime.Now) < 0)
        {
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = true;
            m_GetSign.SetActive(true);
        }
        else
        { 
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false;
            m_GetSign.SetActive(false);
        }

        m_Button_GetPrize.SetActive(false);
        m_Button_GetPrize.SetActive(true);
    }

    void GetPrize()
    {
        // Each response field is read with int.Parse, which throws if the field is missing or not
        // numeric.
        OnlineGiftHelper.InStance().OnAskOnlineGiftPrize(m_nCurGiftID, (JObject resp) =>
            {
                int nResult = int.Parse(resp["result"].ToString());
                if (nResult == 2)
                {
                    JArray prizeArray = JArray.Parse(resp["prize"].ToString());
                    for (int i = 0; i < prizeArray.Count; ++i)
                    {
                        GameData.ShowItemGet(new ItemDesc() { type = int.Parse(prizeArray[i]["type"].ToString()), param = int.Parse(prizeArray[i]["param"].ToString()) });
                    }
                }
                // Redrawing after any result refreshes the button and label state.
                ShowTime();
            });
    }
}
