/*
 * Draws one entry of the mission gift activity, a day-by-day list of outfit rewards, and handles
 * claiming it. SetData compares the entry's day with the activity's current day, taken from the
 * activity flag. It also checks the entry's bit in the shared claim mask, then chooses one of
 * several states: missed, claimed, claimable, locked, or today. SetData also starts a
 * once-a-second ShowTime timer, which OnDisable cancels. ShowTime writes either the time left to
 * finish today's mission or the time until a later day opens. GetPrize sends the entry's index to
 * the server. On success it asks m_RootObj to refresh.
 */
using UnityEngine;
using System;

public class GuoGuan_Element : MonoBehaviour
{
    public GameObject m_RootObj;
    public GameObject m_Button_BG;
    public GameObject m_IconObj;
    public GameObject m_GetSign;
    public GameObject m_HasGetSign;
    public GameObject m_MissSign;
    public GameObject m_BlackObj;
    public GameObject m_Today_Sign;

    public UILabel m_Label_Name;
    public UILabel m_Label_Limit;

    /// <summary>
    /// The gift row being shown; SetData replaces it.
    /// </summary>
    private MissionGift m_Data = new MissionGift();
    /// <summary>
    /// The mission gift activity, looked up in SetData; when it is null, ShowTime leaves the label
    /// empty.
    /// </summary>
    private ActivityCtx m_ActivityData;

    /// <summary>
    /// One-based position of this entry, used both for its claim-mask bit and as the index sent
    /// when claiming.
    /// </summary>
    private int m_nIndex = 0;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void SetData(MissionGift data, int nIndex)
    {
        m_Data = data;

        // The index is shifted by one, so entry 0 uses bit 1 (mask 2), entry 1 uses mask 4, and
        // bit 0 is never read.
        m_nIndex = nIndex + 1;

        m_GetSign.SetActive(false);
        m_HasGetSign.SetActive(false);
        m_MissSign.SetActive(false);
        m_BlackObj.SetActive(false);
        m_Today_Sign.SetActive(false);

        // A cloth ID of 0 or less clears the icon instead of loading one.
        if (m_Data.cloth > 0)
        {
            DownloadManager.GetInit().LoadTexture(m_Data.cloth, (Texture pic) => {
                m_IconObj.GetComponent<UITexture>().mainTexture = pic;
            });
        }
        else
        {
            m_IconObj.GetComponent<UITexture>().mainTexture = null;
        }


        AttireTle curTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(m_Data.cloth);
        if(null != curTle)
        {
            m_Label_Name.text = curTle.strName;
        }

        

        // 当前日期点
        int nCurveDate = 9999;

        m_ActivityData = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_MissionGift);
        if(null == m_ActivityData)
        {
        }
        else
        {
            // The activity flag must parse as an integer day number.
            nCurveDate =  int.Parse(m_ActivityData.flag);
        }

        // 2^m_nIndex
        int nMask = (int)Mathf.Pow(2, m_nIndex);

        // A nonzero result means this entry's reward has already been claimed.
        int nISMask = Singleton<MissionGiftHelper>.InStance().m_mask & nMask;

        // Past day: the entry shows claimed if its bit is set and missed if not. It can't be
        // pressed either way.
        if (m_Data.time < nCurveDate)
        {
            if(0 == nISMask)
            {
                m_MissSign.SetActive(true);
            }
            else
            {
                m_HasGetSign.SetActive(true);
            }
            
            m_Button_BG.GetComponent<BoxCollider>().enabled = false;
        }
        else if (m_Data.time == nCurveDate)
        {
            // Today: until the player has a status for the entry's mission level, the entry stays
            // locked. After that it can be claimed once, while its bit is clear.
            if(null == Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(m_Data.lv))
            {
                m_BlackObj.SetActive(true);
                m_Button_BG.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                if(0 == nISMask)
                {
                    m_GetSign.SetActive(true);
                    m_Button_BG.GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    m_HasGetSign.SetActive(true);
                    m_Button_BG.GetComponent<BoxCollider>().enabled = false;
                }
            }
            
        }
        else
        {
            // Future day: the entry is locked.
            m_BlackObj.SetActive(true);
            m_Button_BG.GetComponent<BoxCollider>().enabled = false;
        }

        // The button is turned off and on so its components go through disable and enable again
        // after the collider change.
        m_Button_BG.SetActive(false);
        m_Button_BG.SetActive(true);

        if(nCurveDate == m_Data.time)
        {
            m_Today_Sign.SetActive(true);
        }

        // ShowTime runs at once and then every second until OnDisable cancels it.
        InvokeRepeating("ShowTime", 0f, 1f);
    }

    void GetPrize()
    {
        Singleton<MissionGiftHelper>.InStance().OnAskGetMissionGift(m_nIndex, (Newtonsoft.Json.Linq.JObject resp) =>
        {
            int nResult = (int)resp["result"];
            if (2 == nResult)
            {
                // A cloth ID above 0 in the reply is shown as one outfit gained. The root is told
                // to refresh in either case, so the entry redraws from the updated mask.
                int nClothID = (int)resp["cloth"];
                if(nClothID > 0)
                {
                    ItemDesc curItemDesc = new ItemDesc();
                    curItemDesc.type = (int)(EGameItemType.EITEM_TYPE_ATTIRE);
                    curItemDesc.FillParam(nClothID, 1);
                    GameData.ShowItemGet(curItemDesc);
                }

                m_RootObj.SendMessage("RefreshUI",SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                GameData.ShowNotice(nResult);
            }
        });
    }

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
        CancelInvoke("ShowTime");
    }

    void ShowTime()
    {
        m_Label_Limit.text = string.Empty;

        if(null == m_ActivityData)
        {
            return;
        }

        // The day is parsed again on every tick, so a changed flag is picked up without calling
        // SetData again.
        int nCurveDate = int.Parse(m_ActivityData.flag);


        if (m_Data.time < nCurveDate)
        {

        }
        else if (m_Data.time == nCurveDate)
        {
            if(null == Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(m_Data.lv))
            {
                // Today's limit runs to 23:59:59 local time. From that second on, the label
                // switches to the about-to-expire text.
                DateTime endTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);

                if (DateTime.Compare(endTime, DateTime.Now) <= 0)
                {
                    m_Label_Limit.text = "即将过期";
                }
                else
                {
                    int nRemainSecond = (int)endTime.Subtract(DateTime.Now).TotalSeconds;
                    if (nRemainSecond < 0)
                    {
                        nRemainSecond = 0;
                    }

                    string sTimeInfo = string.Empty;
                    // Digits are built one at a time into HH:MM:SS. For example, 3725 seconds
                    // gives 0,1 then 0,2 then 0,5, which is "01:02:05". 40000 seconds gives
                    // "11:06:40".
                    sTimeInfo += nRemainSecond / 36000;
                    nRemainSecond = nRemainSecond % 36000;
                    sTimeInfo += nRemainSecond / 3600;
                    nRemainSecond = nRemainSecond % 3600;
                    sTimeInfo += ":";
                    sTimeInfo += nRemainSecond / 600;
                    nRemainSecond = nRemainSecond % 600;
                    sTimeInfo += nRemainSecond / 60;
                    nRemainSecond = nRemainSecond % 60;
                    sTimeInfo += ":";
                    sTimeInfo += nRemainSecond / 10;
                    nRemainSecond = nRemainSecond % 10;
                    sTimeInfo += nRemainSecond;
                    sTimeInfo += "内";

                    sTimeInfo += "\n";
                    sTimeInfo += "完成第";
                    sTimeInfo += m_Data.lv;
                    sTimeInfo += "关";

                    m_Label_Limit.text = sTimeInfo;
                }
            }
            else
            {

            }
        }
        else
        {
            DateTime endTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
            // A day after the current one opens at the end of the previous day. For example, time
            // = current + 1 counts down to tonight's 23:59:59, and time = current + 3 adds two
            // days.
            endTime = endTime.AddDays(m_Data.time - nCurveDate - 1);

            if (DateTime.Compare(endTime, DateTime.Now) <= 0)
            {
                m_Label_Limit.text = "即将开启";
            }
            else
            {
                int nRemainSecond = (int)endTime.Subtract(DateTime.Now).TotalSeconds;
                if (nRemainSecond < 0)
                {
                    nRemainSecond = 0;
                }

                string sTimeInfo = string.Empty;

                // From 172800 seconds (two days) up, only whole days are shown, for example 200000
                // seconds gives 2. Below that the same HH:MM:SS digits are used.
                if(nRemainSecond >= 172800)
                {
                    sTimeInfo += nRemainSecond / 86400;
                    sTimeInfo += "天后开启";
                }
                else
                {
                    sTimeInfo += nRemainSecond / 36000;
                    nRemainSecond = nRemainSecond % 36000;
                    sTimeInfo += nRemainSecond / 3600;
                    nRemainSecond = nRemainSecond % 3600;
                    sTimeInfo += ":";
                    sTimeInfo += nRemainSecond / 600;
                    nRemainSecond = nRemainSecond % 600;
                    sTimeInfo += nRemainSecond / 60;
                    nRemainSecond = nRemainSecond % 60;
                    sTimeInfo += ":";
                    sTimeInfo += nRemainSecond / 10;
                    nRemainSecond = nRemainSecond % 10;
                    sTimeInfo += nRemainSecond;
                    sTimeInfo += "后";

                    sTimeInfo += "\n";
                    sTimeInfo += "开启";
                }

                m_Label_Limit.text = sTimeInfo;
            }
        }
    }
}
