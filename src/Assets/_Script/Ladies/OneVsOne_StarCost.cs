/*
 * Shows the 1v1 arena entry price and, on confirmation, checks funds and asks the server to join.
 * OnEnable and Cost_Confirm both branch on HeartArenaHelper.mTicketType, where 1 is money, 2 is
 * gems and 3 is stars. OnEnable shows the matching icon and text built around mTicketCost, and
 * Cost_Confirm compares the matching balance against that cost. A successful join closes the entry
 * panel and opens the prize panel.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class OneVsOne_StarCost : MonoBehaviour
{
	public GameObject				m_Info_Label;
	public GameObject				m_Icon_Money;
	public GameObject				m_Icon_Gem;
	public GameObject				m_Icon_Star;
	public GameObject				m_Label_Confirm;
	public GameObject				m_Label_Cancel;

	void Start()
	{
	}

	void OnEnable()
	{
		// Runs every time the window is shown, so the icon and text follow the current ticket type
		// and cost.
		m_Label_Confirm.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50204);
		m_Label_Cancel.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50205);

		// 默认都不显示
		m_Icon_Money.SetActive(false);
		m_Icon_Gem.SetActive(false);
		m_Icon_Star.SetActive(false);
		m_Info_Label.GetComponent<UILabel>().text = string.Empty;

		string strInfo = string.Empty;

		// 根据费用类型显示
		switch(Singleton<HeartArenaHelper>.InStance().mTicketType)
		{
			// 游戏币
			case 1:
				m_Icon_Money.SetActive(true);

				// Each case follows one pattern: leading text, cost, trailing text, line break,
				// note line. A cost of 500 sits between texts 50206 and 50207.
				strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50206);
				strInfo += string.Format("{0}", Singleton<HeartArenaHelper>.InStance().mTicketCost);
				strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50207);
				strInfo += "\n";
				strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50208);
				break;
			// 宝石
			case 2:
				m_Icon_Gem.SetActive(true);

				strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50209);
				strInfo += string.Format("{0}", Singleton<HeartArenaHelper>.InStance().mTicketCost);
				strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50210);
				strInfo += "\n";
				strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50211);
				break;
			// 星星
			case 3:
				m_Icon_Star.SetActive(true);

				strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50212);
				strInfo += string.Format("{0}", Singleton<HeartArenaHelper>.InStance().mTicketCost);
				strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50213);
				strInfo += "\n";
				strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50214);
				break;
		}
		m_Info_Label.GetComponent<UILabel>().text = strInfo;
	}

	void Cost_Confirm()
	{
		// 所需资源不足
		switch (Singleton<HeartArenaHelper>.InStance().mTicketType)
		{
			// 游戏币
			case 1:
				// 不足
				if (Singleton<PlayerHelper>.InStance().GetMoney() < Singleton<HeartArenaHelper>.InStance().mTicketCost)
				{
					GameObject objMoney = Base.GetInit().GetWindow("Panel-PayTipWindow");
					objMoney.SetActive(true);
					objMoney.SendMessage("Reset", EUI_Type.PayTip_Gold, SendMessageOptions.DontRequireReceiver);
					return;
				}
				break;
			// 宝石
			case 2:
				// 不足
				if (Singleton<PlayerHelper>.InStance().GetGem() < Singleton<HeartArenaHelper>.InStance().mTicketCost)
				{
					GameObject objGem = Base.GetInit().GetWindow("Panel-PayTipWindow");
					objGem.SetActive(true);
					objGem.SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
					return;
				}
				break;
			// 星星
			case 3:
				// Stars are depot material 76; when that material is missing, the count is 0.
				int nStar = 0;	
				LadiesAsset objStar = Singleton<MaterialDepotHelper>.InStance().FindMaterial(76);
				if (objStar != null)
				{
					nStar = objStar.num;
				}
				// 不足
				if (nStar < Singleton<HeartArenaHelper>.InStance().mTicketCost)
				{
					// Too few stars opens the generic confirm window with texts 50215 and 50216,
					// not the pay tip, and returns.
					GameObject objStar2 = Base.GetInit().GetWindow("Panel-ConfirmWindow");
					objStar2.SetActive(true);
					string strTitle = string.Empty;
					strTitle += Singleton<LanguageHelper>.InStance().FindLanguage(50215);
					strTitle += "\n";
					strTitle += Singleton<LanguageHelper>.InStance().FindLanguage(50216);
					objStar2.SendMessage("Reset", strTitle, SendMessageOptions.DontRequireReceiver);
					return;
				}
				break;
		}

		// 执行关闭窗口动画
		SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);

		// 请求加入竞技场
		Singleton<HeartArenaHelper>.InStance().OnAskJoinHeartArena(delegate(JObject resp)
		{
			// A type outside 1 to 3 skips every check and reaches this request; code 2 means
			// joined, and other codes go to ShowNotice.
			int nResult = (int)resp["result"];		// 结果代码

			// 请求成功
			if (nResult == 2)
			{
				// 界面切换
				Base.GetInit().GetWindow("Panel-1v1-Entry").SetActive(false);
				Base.GetInit().GetWindow("Panel-1v1-Prize").SetActive(true);
				Base.GetInit().GetWindow("Panel-1v1-Prize").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			}
			// 错误提示
			else
			{
				GameData.ShowNotice(nResult);
			}
		});
	}
}
