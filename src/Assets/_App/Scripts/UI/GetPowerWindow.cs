/*
 * Shows the daily power claim button only when the server says the event is active and a prize is
 * available. Claiming then shows how much power was gained.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class GetPowerWindow : MonoBehaviour
{
    public GameObject m_Button_Get;
    public GameObject m_Label_Get;

    // Use this for initialization
    void Start ()
    {
        m_Label_Get.GetComponent<UILabel>().text = "任性领取";
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void OnEnable()
    {
        // The button stays hidden until the reply arrives. It is shown only when active is 1 and
        // prize is 1; any other reply keeps it hidden.
        m_Button_Get.SetActive(false);
        Singleton<DailyPowerHelper>.InStance().OnAskDailyPowerInfo((JObject resp) =>
        {
            int nResult = (int)resp["result"];
            if (2 == nResult)
            {
                int nActive = (int)resp["active"];
                int nPrize = (int)resp["prize"];
                if(0 == nActive)
                {
                    m_Button_Get.SetActive(false);
                }
                else if(1 == nActive)
                {
                    if(0 == nPrize)
                    {
                        m_Button_Get.SetActive(false);
                    }
                    else if(1 == nPrize)
                    {
                        m_Button_Get.SetActive(true);
                    }
                }
            }
        });
    }

    void GetPrize()
    {
        // The power before the request is kept so the gain can be worked out from the server's new
        // total. For example, 50 before and 80 returned shows a gain of 30. A gain of zero or less
        // shows nothing.
        int nOldPower = Singleton<PlayerHelper>.InStance().GetPower();
        Singleton<DailyPowerHelper>.InStance().OnAskGetDailyPower((JObject resp) =>
        {
            int nResult = (int)resp["result"];
            if (2 == nResult)
            {
                int nNewPower = (int)resp["power"];
                int nIncreasePower = nNewPower - nOldPower;
                if(nIncreasePower > 0)
                {
                    ItemDesc curItemDesc = new ItemDesc();
                    curItemDesc.type = (int)(EGameItemType.EITEM_TYPE_POWER);
                    curItemDesc.FillParam(nIncreasePower, 0);
                    GameData.ShowItemGet(curItemDesc);
                }

                m_Button_Get.SetActive(false);
            }
            else
            {
                GameData.ShowNotice(nResult);
            }
        });
    }
}
