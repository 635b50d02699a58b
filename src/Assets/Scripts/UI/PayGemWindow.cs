/*
 * Runs the recharge window. Each enable redraws the VIP area and then the list of pay goods and
 * the two month cards. The VIP area holds the level badge, the progress toward the next level, and
 * the first VIP gift pack not yet bought, with its items. RefreshUI stores the chosen pack in
 * m_CurVipPresent, which BuyVipPresent then uses, so a refresh must come before any purchase.
 * BuyVipPresent checks the VIP level, the purchase record and the balance, asks the store to buy,
 * shows the items obtained and refreshes the VIP area.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class PayGemWindow : MonoBehaviour
{
	public GameObject m_CurVipLv;
	public GameObject m_Progress_FG;
	public GameObject m_Label_Progress;
	public GameObject m_Label_Info_0;
	public GameObject m_Label_Info_1;

	public GameObject m_VipPresent;
	public GameObject m_PresentLv;
	public GameObject m_Label_LvOverFlow;
	public GameObject m_Label_PresentPrice;
	public GameObject m_Icon_Gold;
	public GameObject m_Icon_Gem;
	public GameObject m_MonthCard_25;
	public GameObject m_MonthCard_50;

	public GameObject m_VipBG_0;
	public GameObject m_VipBG_1;
	public GameObject m_VipBG_2;
	public GameObject m_VipBG_3;

	public GameObject m_Button_Buy;
	public UILabel m_Label_Buy;

	private LadiesStoreGoods m_CurVipPresent = null;
	public List<GameObject> m_PrizeElementList = new List<GameObject>();
	public List<GameObject> m_ElementList = new List<GameObject>();

	/// <summary>
	/// Scales the pixel values sent in Start; for example, -190 becomes about -0.297.
	/// </summary>
	private float ftUIScale = 1f / 640f;

	void Start()
	{
		m_Label_Buy.text = "购买";
		// These messages go to components on this same object and are ignored if none handles
		// them.
		this.SendMessage("SetMinTop", -190f * ftUIScale, SendMessageOptions.DontRequireReceiver);
		this.SendMessage("SetMaxTop", 600f* ftUIScale, SendMessageOptions.DontRequireReceiver);
		this.SendMessage("SetDest_Y", -190f * ftUIScale, SendMessageOptions.DontRequireReceiver);
	}



	//激活时刷新界面
	void OnEnable()
	{
		RefreshUI();
		RefreshElement();
	}

	void RefreshUI()
	{
		string strColor_0 = "[4D2121]";
		string strColor_1 = "[F80F0F]";
		string strColor_2 = "[F422D9]";
		string strColor_End = "[-]";
		m_Label_LvOverFlow.GetComponent<UILabel>().text = "暂未开放";

		// All backgrounds are hidden first so only one shows; a level outside 0 to 9 leaves all of
		// them hidden.
		m_VipBG_0.SetActive(false);
		m_VipBG_1.SetActive(false);
		m_VipBG_2.SetActive(false);
		m_VipBG_3.SetActive(false);
		switch (Singleton<PlayerHelper>.InStance().mVipLev)
		{
			case 0:
				m_VipBG_0.SetActive(true);
				break;
			case 1:
			case 2:
			case 3:
			case 4:
				m_VipBG_1.SetActive(true);
				break;
			case 5:
			case 6:
			case 7:
			case 8:
				m_VipBG_2.SetActive(true);
				break;
			case 9:
				m_VipBG_3.SetActive(true);
				break;
			default:
				break;
		}


		//首个VIP区
		m_CurVipLv.GetComponent<UISprite>().spriteName = string.Format("{0}", Singleton<PlayerHelper>.InStance().mVipLev);
		// Integer division drops the remainder: an mPayRmb of 12345 gives 123, the amount the
		// label shows in yuan.
		int curExp = Singleton<PlayerHelper>.InStance().mPayRmb / 100;
		// The threshold of the current level is the target for reaching the next one; a value of
		// zero or less clears the info labels and draws a full bar with 0 as the total.
		int maxExp = Singleton<VipInfoHelper>.InStance().GetVipLevExp(Singleton<PlayerHelper>.InStance().mVipLev);
		if (maxExp <= 0)
		{
			m_Label_Info_0.GetComponent<UILabel>().text = string.Empty;
			m_Label_Info_1.GetComponent<UILabel>().text = string.Empty;
			float ftPercent = 1f;
			m_Progress_FG.SetActive(true);
			m_Progress_FG.GetComponent<UISprite>().width = (int)(ftPercent * 250f);
			m_Label_Progress.GetComponent<UILabel>().text = string.Format("{0}/{1}", curExp, 0);
		}
		else
		{
			// Scaled like curExp. For example, a threshold of 50000 gives 500; with curExp 123 the
			// text asks for 377 more, and the bar ratio is 123/500 = 0.246, a width of 61 out of
			// 250.
			maxExp = maxExp / 100;
			string strTemp = string.Empty;
			// The text uses NGUI colour tags: [RRGGBB] starts a colour and [-] ends it.
			strTemp += strColor_0;
			strTemp += "再充值";
			strTemp += strColor_End;
			strTemp += strColor_1;
			strTemp += string.Format("{0}", maxExp - curExp);
			strTemp += strColor_End;
			strTemp += strColor_0;
			strTemp += "元，您即可升级为";
			strTemp += strColor_End;
			strTemp += strColor_2;
			strTemp += string.Format("VIP{0}", Singleton<PlayerHelper>.InStance().mVipLev + 1);
			strTemp += strColor_End;
			m_Label_Info_0.GetComponent<UILabel>().text = strTemp;

			strTemp = string.Empty;
			strTemp += strColor_2;
			strTemp += string.Format("VIP{0}", Singleton<PlayerHelper>.InStance().mVipLev + 1);
			strTemp += strColor_End;
			strTemp += strColor_0;
			strTemp += "可购买相应的会员礼包";
			strTemp += strColor_End;
			m_Label_Info_1.GetComponent<UILabel>().text = strTemp;


			float ftPercent = (float)curExp / (float)maxExp;
			ftPercent = Mathf.Clamp(ftPercent, 0f, 1f);
			// Tiny ratios hide the bar, since its width would round down to 0 anyway.
			if (ftPercent < 0.001f)
			{
				m_Progress_FG.SetActive(false);
			}
			else
			{
				m_Progress_FG.SetActive(true);
				m_Progress_FG.GetComponent<UISprite>().width = (int)(ftPercent * 250f);
			}
			m_Label_Progress.GetComponent<UILabel>().text = string.Format("{0}/{1}", curExp, maxExp);
		}
		//下一个VIP区
		m_CurVipPresent = null;
		m_VipPresent.SetActive(false);
		m_Label_LvOverFlow.SetActive(false);
		m_Label_PresentPrice.SetActive(false);
		m_Icon_Gold.SetActive(false);
		m_Icon_Gem.SetActive(false);

		// The first store item in list order whose vip is at least 1 and whose id is not in the
		// purchase record becomes the shown pack.
		for (int i = 0; i < Singleton<StoreHelper>.InStance().mStoreItems.Count; i++)
		{
			LadiesStoreGoods vipInfo = Singleton<StoreHelper>.InStance().mStoreItems[i];

			if (vipInfo.vip >= 1 && (!Singleton<PlayerHelper>.InStance().mVipBuyRecord.Contains(vipInfo.id)))
			{
				m_CurVipPresent = vipInfo;
				break;
			}
		}
		if (m_CurVipPresent != null)
		{
			m_VipPresent.SetActive(true);
			m_PresentLv.GetComponent<UISprite>().spriteName = string.Format("{0}", m_CurVipPresent.vip);
			if (m_CurVipPresent.currency == (int)ELadiesStoreCostCurrency.ESTORECOST_GOLD)
			{
				m_Icon_Gold.SetActive(true);
			}
			else if (m_CurVipPresent.currency == (int)ELadiesStoreCostCurrency.ESTORECOST_GEM)
			{
				m_Icon_Gem.SetActive(true);
			}
			m_Label_PresentPrice.SetActive(true);
			// A nonzero agio is shown in place of price; BuyVipPresent uses the same rule.
			int nPrice = m_CurVipPresent.agio;
			if (nPrice == 0)
			{
				nPrice = m_CurVipPresent.price;
			}
			m_Label_PresentPrice.GetComponent<UILabel>().text = nPrice.ToString();

		}
		else
		{
			// With no pack left, the label set earlier to "not yet open" is shown instead.
			m_Label_LvOverFlow.SetActive(true);
		}


		List<ItemDesc> lstItem = new List<ItemDesc>();
		if (m_CurVipPresent != null)
		{
			lstItem.AddRange(m_CurVipPresent.items);
		}
		// Four empty entries pad the list so prize slots past the pack's items get blank data;
		// this holds while the slot count is at most the item count plus four.
		for (int i = 0; i < 4; i++)
		{
			ItemDesc item = new ItemDesc();
			lstItem.Add(item);
		}
		for (int i = 0; i < m_PrizeElementList.Count; i++)
		{
			m_PrizeElementList[i].SendMessage("SetData", lstItem[i], SendMessageOptions.DontRequireReceiver);
		}
	}

	void RefreshElement()
	{
		List<RMBGoodsCtx> goodsList = new List<RMBGoodsCtx>();
		for (int i = 0; i < Singleton<StoreHelper>.InStance().mStorePay.Count; i++)
		{
			// Only pay goods with label 2 are listed; spare slots are hidden.
			if (Singleton<StoreHelper>.InStance().mStorePay[i].label != 2)
			{
				continue;
			}
			goodsList.Add(Singleton<StoreHelper>.InStance().mStorePay[i]);
		}
		for (int i = 0; i < m_ElementList.Count; i++)
		{
			if (i >= goodsList.Count)
			{
				m_ElementList[i].SetActive(false);
				continue;
			}
			m_ElementList[i].SetActive(true);
			m_ElementList[i].SendMessage("SetData", goodsList[i], SendMessageOptions.DontRequireReceiver);
		}

		//月卡
		RMBGoodsCtx monthCard_25 = null;
		// A null lookup skips the card, which keeps whatever data it had before.
		monthCard_25 = QuickBuyWindow.GetPayInfo(88);
		if (monthCard_25 != null)
		{
			m_MonthCard_25.SendMessage("SetData", monthCard_25, SendMessageOptions.DontRequireReceiver);
		}
		RMBGoodsCtx monthCard_50 = null;
		monthCard_50 = QuickBuyWindow.GetPayInfo(89);
		if (monthCard_50 != null)
		{
			m_MonthCard_50.SendMessage("SetData", monthCard_50, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Open_VipDetailWindow()
	{
		// Opens the VIP detail window and records PayGem as its entry source in a static field.
		Base.GetInit().GetWindow("Panel-VipEntryWindow").SetActive(true);
		VipEntryWindow.m_nSrc = (int)EVipEntryEmit.PayGem;
	}

	void BuyVipPresent()
	{
		// The checks run in order: VIP level, repeat purchase, then balance in the pack's
		// currency; each failure opens a window and stops.
		if (Singleton<PlayerHelper>.InStance().mVipLev < m_CurVipPresent.vip)
		{
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "VIP级别不够，不能购买", SendMessageOptions.DontRequireReceiver);
			return;
		}
		if (Singleton<PlayerHelper>.InStance().mVipBuyRecord.Contains(m_CurVipPresent.id))
		{
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "VIP礼包不能重复购买", SendMessageOptions.DontRequireReceiver);
			return;
		}
		int nPrice = m_CurVipPresent.agio;
		if (nPrice == 0)
		{
			nPrice = m_CurVipPresent.price;
		}
		if (m_CurVipPresent.currency == (int)ELadiesStoreCostCurrency.ESTORECOST_GOLD)
		{
			if (Singleton<PlayerHelper>.InStance().GetMoney() < nPrice)
			{
				Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gold, SendMessageOptions.DontRequireReceiver);
				return;

			}
		}
		else if (m_CurVipPresent.currency == (int)ELadiesStoreCostCurrency.ESTORECOST_GEM)
		{
			if (Singleton<PlayerHelper>.InStance().GetGem() < nPrice)
			{
				Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
				return;
			}
		}
		else
		{
			// Any other currency returns without sending a request.
			return;
		}


		Singleton<StoreHelper>.InStance().OnAskBuyStoreGoods(m_CurVipPresent.id, (resp) =>
		{
			int result = (int)resp["result"];
			if (result == (int)ERequestResult.Pass)
			{
				// On a pass, the item field is parsed again as a JSON array, and each entry's type
				// and param are shown as an obtained item.
				JArray itemList = JArray.Parse(resp["item"].ToString());
				for (int i = 0; i < itemList.Count; i++)
				{
					GameData.ShowItemGet(new ItemDesc()
					{
						type = int.Parse(itemList[i]["type"].ToString()),
						param = int.Parse(itemList[i]["param"].ToString())
					});
				}

				//成功则把当前VIP级购买的VIP礼包放入购买记录
				if (m_CurVipPresent.vip >= 1)
				{
					Singleton<PlayerHelper>.InStance().mVipBuyRecord.Add(m_CurVipPresent.id);
				}
				// This redraws only the VIP area, which now moves on to the next unbought pack
				// because the record holds this id.
				this.RefreshUI();
			}
			else
			{
				GameData.ShowNotice(result);
			}

		});

	}
}
