/*
 * Shows two monthly cards, one driven by mVipDays and mVipReward and one by mMonth50Days and
 * mMonth50Reward. OnEnable requests store content when the store has no items, then calls
 * RefreshUI once the result is 2. RefreshUI decides whether each card's button buys the card or
 * claims its reward. BuyVip_0 and BuyVip_1 use the same test. A click claims the reward when days
 * remain and it is unclaimed, does nothing when it is already claimed, and starts a purchase when
 * no days remain. A successful claim sets the flag to 1 and redraws.
 */
using UnityEngine;
public class MonthCardWindow : MonoBehaviour {
	public UILabel m_Label_Title;
	public GameObject m_Button_Get_0;
	public GameObject m_Button_Get_1;
	public GameObject m_HasGet_0;
	public GameObject m_HasGet_1;
	public GameObject m_InfoObj_0;
	public GameObject m_InfoObj_1;
	public GameObject m_DayObj_0;
	public GameObject m_DayObj_1;
	public UILabel m_Label_Day_0;
	public UILabel m_Label_Day_1;
	// Use this for initialization
	void Start () {
		m_Label_Title.text = "超值月卡";
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable()
	{
		// Store content is requested only when the cached item list is empty; any result other
		// than 2 shows a notice and leaves the UI as it was.
		if(StoreHelper.InStance().mStoreItems.Count == 0)
			StoreHelper.InStance().OnAskStoreContent((resp)=>
		                                         {
							int result = (int)resp["result"];
							if(result == 2)
							{
								RefreshUI();
							}
							else
							{
								GameData.ShowNotice(result);
							}
			});
		else
			RefreshUI();
	}

	void RefreshUI()
	{
		// Every object is hidden first, so each branch below only has to switch on what its case
		// needs.
		m_Button_Get_0.SetActive(false);
		m_Button_Get_1.SetActive(false);
		m_HasGet_0.SetActive(false);
		m_HasGet_1.SetActive(false);
		m_InfoObj_0.SetActive(false);
		m_InfoObj_1.SetActive(false);
		m_DayObj_0.SetActive(false);
		m_DayObj_1.SetActive(false);
		// With days left, the card shows its day count plus either the claimed marker (reward flag
		// 1) or the button. With 0 days it shows the info object and the button, which then buys
		// instead of claiming.
		if(PlayerHelper.InStance().mVipDays>0)
		{
			if(PlayerHelper.InStance().mVipReward == 1)
			{
				m_HasGet_0.SetActive(true);
			}
			else
			{
				m_Button_Get_0.SetActive(true);
			}
			m_DayObj_0.SetActive(true);
			m_Label_Day_0.GetComponent<UILabel>().text = string.Format("{0}",PlayerHelper.InStance().mVipDays);
		}
		else
		{
			m_InfoObj_0.SetActive(true);
			m_Button_Get_0.SetActive(true);
		}

		if(PlayerHelper.InStance().mMonth50Days>0)
		{
			if(PlayerHelper.InStance().mMonth50Reward == 1)
			{
				m_HasGet_1.SetActive(true);
			}
			else
			{
				m_Button_Get_1.SetActive(true);
			}
			m_DayObj_1.SetActive(true);
			m_Label_Day_1.GetComponent<UILabel>().text = string.Format("{0}",PlayerHelper.InStance().mMonth50Days);
		}
		else
		{
			m_InfoObj_1.SetActive(true);
			m_Button_Get_1.SetActive(true);
		}
	}

	void BuyVip_0()
	{
		// Same test as RefreshUI: with days left the button claims, and a reward flag of 1 makes
		// the click do nothing.
		if(PlayerHelper.InStance().mVipDays>0)
		{
			if(PlayerHelper.InStance().mVipReward == 1)
			{

			}
			else
			{
				GetPrize_0();
			}
			return;
		}

		BuyVip(0);
	}

	void BuyVip_1()
	{
		if(PlayerHelper.InStance().mMonth50Days>0)
		{	
			if(PlayerHelper.InStance().mMonth50Reward == 1)
			{
				
			}
			else
			{
				GetPrize_1();
			}
			return;
		}
		
		BuyVip(1);
	}
	
	void BuyVip(int nIndex)
	{
		// The window is deleted before the purchase starts. An index other than 0 or 1 leaves pay
		// null, and nothing is paid.
		Base.GetInit().DeleteWindow("Panel-MonthCardWindow");
		RMBGoodsCtx pay = null;
		if(nIndex == 0)
		{
			pay = QuickBuyWindow.GetPayInfo(88);
		}
		else if(nIndex == 1)
		{
			pay = QuickBuyWindow.GetPayInfo(89);
		}
		if(null != pay)
		{
			ShareManager.GetInit().Pay_360(pay.price, pay.id, 1);
		}
	}

	void GetPrize_0()
	{
		CSAskVipCardPrize ask = new CSAskVipCardPrize ();
		UnityHttpHelper.InStance ().Post (ask, 10000, (resp)=>
		                                  {
			int result = (int)resp["result"];
			if(result == (int)EHttpResult.FORESTALL_SUC)
			{
				int goods = (int)resp["gem"];
				int sum = (int)resp["sum"];
				// The gem total is replaced by the server's sum; the gem amount is used only for
				// the item popup.
				PlayerHelper.InStance().SetGem(sum);
				ItemDesc desc = new ItemDesc();
				desc.type = (int)EGameItemType.EITEM_TYPE_GEM;
				desc.FillParam(goods, 0);
				GameData.ShowItemGet(desc);
				PlayerHelper.InStance().mVipReward = 1;
				RefreshUI();
			}
			else
			{
				GameData.ShowNotice(result);
			}
		});
	}
	void GetPrize_1()
	{
		CSAskMonthCardPrize ask = new CSAskMonthCardPrize ();
		UnityHttpHelper.InStance ().Post (ask, 10000, (resp)=>
		                                  {
			int result = (int)resp["result"];
			if(result == (int)EHttpResult.FORESTALL_SUC)
			{
				int goods = (int)resp["gem"];
				int sum = (int)resp["sum"];
				PlayerHelper.InStance().SetGem(sum);
				ItemDesc desc = new ItemDesc();
				desc.type = (int)EGameItemType.EITEM_TYPE_GEM;
				desc.FillParam(goods, 0);
				GameData.ShowItemGet(desc);
				PlayerHelper.InStance().mMonth50Reward = 1;
				RefreshUI();
			}
			else
			{
				GameData.ShowNotice(result);
			}
		});
	}
	
	void Close()
	{
		Base.GetInit().DeleteWindow("Panel-MonthCardWindow");
	}
}
