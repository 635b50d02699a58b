/*
 * Prices a revive in the 1v1 heart arena and, once the player confirms, pays it through the
 * server. Reset stores the price in m_nGemCost and writes the prompt, and Cost_Confirm checks gems
 * against that price before sending the request, so Reset must run first.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class OneVsOne_ReliveCost : MonoBehaviour
{
	public GameObject				m_Label_Title;

	/// <summary>
	/// Gem price set by Reset; it stays 0 until Reset runs.
	/// </summary>
	int								m_nGemCost;

	void Start()
	{
	}

	void Update()
	{
	}

	void Reset()
	{
		// 计算复活费用
		if (Singleton<HeartArenaHelper>.InStance().mWins < 3)
		{
			m_nGemCost = 0;
		}
		else
		{
			m_nGemCost = Common.CalcHeartAgainGems(Singleton<HeartArenaHelper>.InStance().mWins);
		}
		
		// 设定提示语
		string strTitle = string.Empty;
		// The prompt is text 50200, the price, text 50201, a line break, then text 50202; a price
		// of 20 sits between the first two texts.
		strTitle += Singleton<LanguageHelper>.InStance().FindLanguage(50200);
		strTitle += string.Format("{0}", m_nGemCost);
		strTitle += Singleton<LanguageHelper>.InStance().FindLanguage(50201);
		strTitle += "\n";
		strTitle += Singleton<LanguageHelper>.InStance().FindLanguage(50202);

		// 显示
		m_Label_Title.GetComponent<UILabel>().text = strTitle;
	}

	void Cost_Confirm()
	{
		// 宝石不足
		if (Singleton<PlayerHelper>.InStance().GetGem() < m_nGemCost)
		{
			GameObject objGem = Base.GetInit().GetWindow("Panel-PayTipWindow");
			objGem.SetActive(true);
			objGem.SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);

			return;
		}

		// 执行关闭窗口动画
		SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);

		// 请求复活
		Singleton<HeartArenaHelper>.InStance().OnAskHeartArenaAgain(delegate(JObject resp)
		{
			// Result code 2 means success; any other code goes to GameData.ShowNotice.
			int nResult = (int)resp["result"];		// 结果代码
			int nGem = (int)resp["gem"];			// 剩余宝石

			Debug.Log(string.Format("复活 1v1 {0}  {1}", nResult, nGem));

			// 请求成功
			if (nResult == 2)
			{
				// 界面切换
				Base.GetInit().GetWindow("Panel-1v1-Relive").SetActive(false);
				// On success the battle, theme and background panels are hidden, with HideAll sent
				// first to those that take it, and the prize panel is reset.
				Base.GetInit().GetWindow("Panel-1v1-Play").SetActive(false);
				Base.GetInit().GetWindow("Panel-Theme-BG").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
				Base.GetInit().GetWindow("Panel-Theme-BG").SetActive(false);
				Base.GetInit().GetWindow("Panel-1v1-Result").SetActive(false);
				Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
				Base.GetInit().GetWindow("Panel-PK-BG-Ain").SetActive(false);
				Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
				Base.GetInit().GetWindow("Panel-PK-BG-Other").SetActive(false);
				Base.GetInit().GetWindow("Panel-1v1-Prize").SetActive(true);
				Base.GetInit().GetWindow("Panel-1v1-Prize").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

				// 统计
				StatAgent.onEvent(((int)EChannelStatEvent.BuyHeartArena3Ticket).ToString());
			}
			// 错误提示
			else
			{
				GameData.ShowNotice(nResult);
			}
		});
	}
}
