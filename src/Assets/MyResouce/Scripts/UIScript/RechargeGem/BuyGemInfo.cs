/*
 * Fills one gem recharge option. SetData shows the base gems, the bonus, an optional Spring
 * Festival bonus, the total, the free percentage, the price, two badges, and one of three icons
 * chosen by price tier. Buy confirms with the same price and total, and confirming calls Pay_360
 * with the raw price and id. Prices are stored in hundredths of the displayed amount.
 */
using UnityEngine;

/// <summary>
/// 宝石充值界面元素控制类
/// </summary>
public class BuyGemInfo : MonoBehaviour
{
    public GameObject m_Icon_Gem_0;

    public GameObject m_Icon_Gem_1;

    public GameObject m_Icon_Gem_2;

    public GameObject m_SaleHot_Sign;       // 限时购买 大爆品

    public GameObject m_Profit_Sign;        // 超值购买：与其他充值选项相比，这个充值档次更合算

    public bool m_bShowSaleHot = false;

    public bool m_bShowProfit = false;

    public GameObject m_Button_Buy;

    public GameObject m_Label_BaseGem;

    public GameObject m_Label_Reward;

    public GameObject m_Label_NewYear_Reward;

    public GameObject m_Label_TotalNum;

    public GameObject m_Label_RMB;

    public GameObject m_Label_ForFree;

    public RMBGoodsCtx m_Data = new RMBGoodsCtx();

    /// <summary>
    /// Set only in SetData, so Buy shows 0 gems until SetData has run.
    /// </summary>
    private int m_nTotal = 0;

    // Use this for initialization
	void Start ()
	{
	    
	}

    void SetData(RMBGoodsCtx data) 
    {
        m_Data = data;

        m_Label_NewYear_Reward.SetActive(false);

        m_Label_BaseGem.GetComponent<UILabel>().text = m_Data.gem.ToString();

        int nReward = 0;    // 赠送的钻石总数量

        nReward = m_Data.dona;
        m_Label_Reward.GetComponent<UILabel>().text = nReward.ToString();

        // The Spring Festival bonus is added only while that activity is found.
        ActivityCtx Act = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_SpringFestival);
        if (Act == null)
        {
            m_Label_NewYear_Reward.SetActive(false);
        }
        else 
        {
            m_Label_NewYear_Reward.SetActive(true);
            m_Label_NewYear_Reward.GetComponent<UILabel>().text = string.Format("+{0}(春节赠送)", m_Data.spring);
            nReward += m_Data.spring;
        }

        m_nTotal = m_Data.gem + nReward;
        m_Label_TotalNum.GetComponent<UILabel>().text = m_nTotal.ToString();

        // For example gem 600 with dona 60 and no spring bonus gives 10%. A gem of 0 makes the
        // float division Infinity, or NaN when the reward is also 0.
        float fSpringPercent = (float)nReward / (float)m_Data.gem * 100;
        m_Label_ForFree.GetComponent<UILabel>().text = string.Format("{0:f0}%免费", fSpringPercent);

        // Integer division truncates, for example 650 shows as "6".
        m_Label_RMB.GetComponent<UILabel>().text = (m_Data.price / 100).ToString();

        if (m_bShowSaleHot)
        {
            m_SaleHot_Sign.SetActive(true);
        }
        else 
        {
            m_SaleHot_Sign.SetActive(false);
        }

        if (m_bShowProfit)
        {
            m_Profit_Sign.SetActive(true);
        }
        else 
        {
            m_Profit_Sign.SetActive(false);
        }

        m_Icon_Gem_0.SetActive(false);
        m_Icon_Gem_1.SetActive(false);
        m_Icon_Gem_2.SetActive(false);

        // For example a price of 3000 is below 10000 and shows icon 0, and 10000 up to 99999 shows
        // icon 1.
        if (m_Data.price < 10000)
        {
            m_Icon_Gem_0.SetActive(true);
        }
        else if (m_Data.price < 100000) 
        {
            m_Icon_Gem_1.SetActive(true);
        }
        else
        {
            m_Icon_Gem_2.SetActive(true);
        }
    }

    void Buy() 
    {
        // Uses the same truncating division, so the confirmation text matches the label.
        CueWindow.GetInit().Open("你确定要消费" + m_Data.price / 100 + "元获得" + m_nTotal + "宝石吗?", E_CueType.TwoButton, Buy_Confirm, Buy_Cancel);
    }

    void Buy_Confirm()
    {
        ShareManager.GetInit().Pay_360(m_Data.price, m_Data.id, 1);
    }

    void Buy_Cancel() 
    {
    
    }
}
