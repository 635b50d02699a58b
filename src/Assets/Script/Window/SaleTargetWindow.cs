/*
 * Shows the daily sales mission: target items with their progress, a prize text and a prize
 * button. Start sets the title and asks PlayerMissionHelper for the mission content. Only on an OK
 * reply does it call Reset. Reset reads the helper's arrays to set the button state, the prize
 * text and each target row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class SaleTargetWindow : MonoBehaviour
{
    public GameObject 							    m_Title_Label   = null;
    public GameObject 							    m_Prize_Label   = null;
    public GameObject								m_PrizeButton   = null;
    public GameObject								m_Text_Label    = null;

    public List<GameObject>                         m_IconList      = new List<GameObject>();
	public List<GameObject> 						m_NameList 	    = new List<GameObject>();
	public List<GameObject> 						m_NumList 	    = new List<GameObject>();
	//******************************************************************************
	void Start ()
	{
        m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50636);

        Singleton<PlayerMissionHelper>.InStance().OnAskDailySaleMissionContent(delegate(JObject resp)
        {
            Int32 nFlag = (Int32)resp["result"];
            if (nFlag == (Int32)ROError.OK)
            {
                Reset();
            }
            else
            {
                GameData.ShowNotice(nFlag); 
            }
            return;
        });
	}
	//******************************************************************************
	private void Reset()
	{
        // The prize is claimable only when each of the first MaxTargetNum targets has a status at
        // least equal to its need. A single short target, such as 3 of 5, disables it.
        Boolean bEnableGetPrize = true;
        for (Int32 i = 0; i < (Int32)DailyMission.MaxTargetNum; i++)
        {
            if (Singleton<PlayerMissionHelper>.InStance().mDailyStatus[i] < Singleton<PlayerMissionHelper>.InStance().mDailyItemNeed[i])
            {
                bEnableGetPrize = false;
            }
        }

        // A prize already claimed takes precedence over the progress check, so the button stays
        // disabled even with all targets met. In every branch the button is toggled off and on
        // after its collider is set, which re-runs OnDisable and OnEnable on its components.
        if (Singleton<PlayerMissionHelper>.InStance().mDailyIsGetPrize > 0)
        {
            m_Text_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50637);

            m_PrizeButton.GetComponent<BoxCollider>().enabled = false;
            m_PrizeButton.SetActive(false);
            m_PrizeButton.SetActive(true);
        }
        else if (bEnableGetPrize == false)
        {
            m_Text_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50638);

            m_PrizeButton.GetComponent<BoxCollider>().enabled = false;
            m_PrizeButton.SetActive(false);
            m_PrizeButton.SetActive(true);
        }
        else
        {
            m_Text_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50639);

            m_PrizeButton.GetComponent<BoxCollider>().enabled = true;
            m_PrizeButton.SetActive(false);
            m_PrizeButton.SetActive(true);
        }

        Int32 [] arrIndex = Singleton<PlayerMissionHelper>.InStance().mDailyItemID;
        Int32 [] arrNow   = Singleton<PlayerMissionHelper>.InStance().mDailyStatus;
        Int32[] arrNeed    = Singleton<PlayerMissionHelper>.InStance().mDailyItemNeed;

        String strPrize = string.Empty;
        strPrize += Singleton<LanguageHelper>.InStance().FindLanguage(50640);
        strPrize += string.Format("{0}",Singleton<PlayerMissionHelper>.InStance().mDailyPrizeGem);
        strPrize += Singleton<LanguageHelper>.InStance().FindLanguage(50641);
        m_Prize_Label.GetComponent<UILabel>().text = strPrize;
        // Rows follow arrIndex, so the icon, name and count lists need at least as many entries as
        // that array. An id that FindAttireTle cannot resolve gets its row cleared.
        for (Int32 i = 0; i < arrIndex.Length; i++)
        {
            AttireTle wardrobeTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(arrIndex[i]);
            if (wardrobeTle != null)
            {
                // The loop variable is copied because the texture callback may run later. A C#
                // for-loop variable is shared across iterations, so capturing i directly would see
                // its final value.
                Int32 nIconIndex = i;
                DownloadManager.GetInit().LoadTexture(wardrobeTle.nItemID, delegate(Texture pic)
                {
                    m_IconList[nIconIndex].GetComponent<UITexture>().mainTexture = pic;
                });

                m_NameList[i].GetComponent<UILabel>().text = wardrobeTle.strName;
                Int32 currNum = arrNow[i];
                // The count is capped at the need, so 7 sold of 5 shows 5/5.
                if (currNum > arrNeed[i])
                {
                    currNum = arrNeed[i];
                }
                m_NumList[i].GetComponent<UILabel>().text = string.Format("{0}/{1}", currNum, arrNeed[i]);
            }
            else
            {
                m_IconList[i].GetComponent<UISprite>().spriteName = string.Empty;
                m_NameList[i].GetComponent<UILabel>().text = string.Empty;
                m_NumList[i].GetComponent<UILabel>().text = string.Empty;
            }
        }
	}
}
