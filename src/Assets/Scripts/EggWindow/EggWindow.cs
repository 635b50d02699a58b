/*
 * Runs an egg-cracking lottery after a mission. Reset shows the score's rank badge, lays the
 * cached prizes on the five eggs and starts a timed reveal that Update steps through. Each egg
 * card sends Egg_Click with its index; that requests one draw, shows the prize on the egg and
 * raises the count that picks the next gem cost in SetPrice. BuyAll pays 30 gems to open every egg
 * still closed at once. Single and batch draws share m_IndexList, the indexes of the closed eggs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class EggWindow : MonoBehaviour {

	public UILabel m_Label_Title;

    public GameObject m_Button_BuyAll;
    public GameObject m_Label_BuyAll;

    public GameObject m_Button_Close;
    public GameObject m_Label_Close;

    /// <summary>
    /// Single draws made since Reset; it indexes mMissionLottoCostGem for the next price.
    /// </summary>
    private int m_nTotalCount;

    private List<int> m_IndexList = new List<int>();

    public List<GameObject> m_EggList = new List<GameObject>();

    public GameObject m_PriceLabel;

    public GameObject m_Riffle_Obj;

    private float m_ftTime;
    /// <summary>
    /// Last reveal stage run; -1 lets stage 0 run again after Reset.
    /// </summary>
    private int m_nProgress = -1;

    public GameObject m_Tip_Obj;

    public GameObject m_S_Obj;
    public GameObject m_SS_Obj;
    public GameObject m_SSS_Obj;

    public List<GameObject> m_Effect_List = new List<GameObject>();

	void Start () 
	{
	    m_Label_Title.text = "幸运翻翻乐";

        m_Label_Close.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50498);
        m_Label_BuyAll.GetComponent<UILabel>().text = "30  一键抽取";
    }
	
	// Update is called once per frame
	void Update () 
	{
        // Stage by seconds since Reset: 0 before 3 s, 1 until 6 s, 2 after that.
        float ftTime = Time.time - m_ftTime;
        if(ftTime<3f)
        {
            CustomEvent(0);
        }
        else if(ftTime<6f)
        {
            CustomEvent(1);
        }
        else
        {
            CustomEvent(2);
        }
	}

    void CustomEvent(int nProgress)
    {
        // Each stage runs once and only forward; a frame landing after 6 s with none between 3 and
        // 6 s jumps straight to stage 2, skipping stage 1.
        if (m_nProgress >= nProgress) return;
        m_nProgress = nProgress;

        switch (m_nProgress)
        {
            case 0:
                break;
            case 1:
                for (int i = 0; i < m_EggList.Count; i++)
                {
                    m_EggList[i].SetActive(false);
                }
                if (null != m_Riffle_Obj) m_Riffle_Obj.SetActive(true);
                for (int i = 0; i < m_Effect_List.Count; i++)
                {
                    // Turning each effect off and on restarts it even when it is already active.
                    m_Effect_List[i].SetActive(false);
                    m_Effect_List[i].SetActive(true);
                }
                break;
            case 2:
                if (null != m_Riffle_Obj) m_Riffle_Obj.SetActive(false);
                for (int i = 0; i < m_EggList.Count; i++)
                {
                    m_EggList[i].SetActive(true);
                    // Reset on each egg covers it again and clears its icons, so the prizes shown
                    // earlier are hidden.
                    m_EggList[i].SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                }

                // Buttons become clickable only at stage 2; toggling them off and on re-runs
                // OnDisable and OnEnable on their components.
                m_Button_Close.GetComponent<BoxCollider>().enabled = true;
                m_Button_Close.SetActive(false);
                m_Button_Close.SetActive(true);

                m_Button_BuyAll.GetComponent<BoxCollider>().enabled = true;
                m_Button_BuyAll.SetActive(false);
                m_Button_BuyAll.SetActive(true);
                break;
            default:
                break;
        }
    }

    void Egg_Click(int nIndex)
    {
        if (nIndex >= 0 && nIndex < m_Effect_List.Count)
        {
            m_Effect_List[nIndex].SetActive(false);
            m_Effect_List[nIndex].SetActive(true);
        }

        Debug.Log(string.Format("执行砸蛋操作{0}", nIndex));

        // Removing the index marks the egg as opened; an index not in the list is ignored. When
        // none remain, buy-all is switched off.
        m_IndexList.Remove(nIndex);
        if (m_IndexList.Count == 0)
        {
            m_Button_BuyAll.GetComponent<BoxCollider>().enabled = false;
            m_Button_BuyAll.SetActive(false);
            m_Button_BuyAll.SetActive(true);
        }

        // The request carries no egg index; the returned prize is placed on the clicked egg only
        // on success.
        MissionLottoHelper.InStance().OnAskMissionLotto(resp =>
        {
            int nResult = (int)resp["result"];
            if (nResult == (int)EREQ_RESULT.RET_SUCCESS)
            {
                ItemDesc item = new ItemDesc();
                item.type = (int)resp["prize"]["type"];
                item.param = (int)resp["prize"]["param"];
                GameData.ShowItemGet(item);

                m_EggList[nIndex].SendMessage("SetEggResult", item,SendMessageOptions.DontRequireReceiver);

                // Only successful single draws advance the price step.
                m_nTotalCount++;
                SetPrice();
            }
            else
            {
                GameData.ShowNotice(nResult);
            }
        });
    }

    void BuyAll()
    {
        // The 30-gem check matches the cost written on the buy-all label.
        if(PlayerHelper.InStance().GetGem() < 30)
        {
            Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            MissionLottoHelper.InStance().OnAskMissionLottoBatch(resp =>
            {
                int nResult = (int)resp["result"];
                if (nResult == (int)EREQ_RESULT.RET_SUCCESS)
                {
                    List<ItemDesc> list = new List<ItemDesc>();
                    JArray arrPrizes = JArray.Parse(resp["prizes"].ToString());
                    for (int i = 0; i < arrPrizes.Count; i++)
                    {
                        ItemDesc item = new ItemDesc();
                        item.type = (int)arrPrizes[i]["type"];
                        item.param = (int)arrPrizes[i]["param"];
                        list.Add(item);
                    }

                    for (int i = 0; i < list.Count; i++)
                    {
                        // Prizes go in order onto the eggs still closed, so the i-th prize is
                        // placed on the egg at m_IndexList[i].
                        m_EggList[m_IndexList[i]].SendMessage("SetEggResult", list[i], SendMessageOptions.DontRequireReceiver);
                        GameData.ShowItemGet(list[i]);
                    }

                    // A batch draw opens every remaining egg, leaving none for single clicks; it
                    // does not advance the price step.
                    m_IndexList.Clear();
                    m_Button_BuyAll.GetComponent<BoxCollider>().enabled = false;
                    m_Button_BuyAll.SetActive(false);
                    m_Button_BuyAll.SetActive(true);
                }
                else
                {
                    GameData.ShowNotice(nResult);
                }
            });
        }
    }

    void Reset(int nScore)
    {
        m_S_Obj.SetActive(false);
        m_SS_Obj.SetActive(false);
        m_SSS_Obj.SetActive(false);

        // Only S, SS and SSS ranks show a badge; any other rank leaves all three hidden.
        EMissionEvaLV nEvaLv = Common.MissionEvaLvByScore(nScore);
        switch (nEvaLv)
        {
            case EMissionEvaLV.EMISSIONEVA_LV_S:
                m_S_Obj.SetActive(true);
                break;
            case EMissionEvaLV.EMISSIONEVA_LV_SS:
                m_SS_Obj.SetActive(true);
                break;
            case EMissionEvaLV.EMISSIONEVA_LV_SSS:
                m_SSS_Obj.SetActive(true);
                break;
            default:
                break;
        }

        m_Tip_Obj.SetActive(true);

        m_nTotalCount = 0;
        m_PriceLabel.GetComponent<UILabel>().text = string.Empty;
        SetPrice();

        m_ftTime = Time.time;
        m_nProgress = -1;

        // Cached prizes are drawn on the eggs now and stay visible until stage 1 hides the eggs.
        for (int i = 0; i < MissionLottoHelper.InStance().mPrizesCache.Count; i++)
        {
            m_EggList[i].SendMessage("SetEggResult", MissionLottoHelper.InStance().mPrizesCache[i], SendMessageOptions.DontRequireReceiver);
        }

        m_Button_Close.GetComponent<BoxCollider>().enabled = false;
        m_Button_Close.SetActive(false);
        m_Button_Close.SetActive(true);

        m_Button_BuyAll.GetComponent<BoxCollider>().enabled = false;
        m_Button_BuyAll.SetActive(false);
        m_Button_BuyAll.SetActive(true);

        for (int i = 0; i < m_Effect_List.Count; i++)
        {
            m_Effect_List[i].SetActive(false);
        }

        m_IndexList.Clear();
        // Indexes 0–4 are the five closed eggs, in the order batch prizes fill them.
        m_IndexList.Add(0);
        m_IndexList.Add(1);
        m_IndexList.Add(2);
        m_IndexList.Add(3);
        m_IndexList.Add(4);
    }

    void SetPrice()
    {
        string strCost = LanguageHelper.InStance().FindLanguage(50500);

        int[] costGem = MissionLottoHelper.InStance().mMissionLottoCostGem;
        // Past the end of the cost table, the label keeps the text from entry 50500 and the eggs
        // keep their last price.
        if (m_nTotalCount < costGem.Length)
        {
            // Example: with a table of {0, 10, 20} and one draw made, the label and every egg show
            // a cost of 10.
            if (costGem[m_nTotalCount] == 0)
            {
                strCost = LanguageHelper.InStance().FindLanguage(50501);
            }
            else
            {
                strCost = LanguageHelper.InStance().FindLanguage(50502);
                strCost += string.Format("{0}", costGem[m_nTotalCount]);
                strCost += LanguageHelper.InStance().FindLanguage(50503);
            }

            for (int i = 0; i < m_EggList.Count; i++)
            {
                m_EggList[i].SendMessage("SetEggPrice", costGem[m_nTotalCount] , SendMessageOptions.DontRequireReceiver);
            }
        }
        m_PriceLabel.GetComponent<UILabel>().text = strCost;
    }

    void Close()
    {
        Base.GetInit().GetWindow("Panel-Egg").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-Egg");
    }
}
