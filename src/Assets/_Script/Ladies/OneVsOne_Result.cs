/*
 * Plays the 1v1 match result as a timed sequence, then routes to the next panel. Reset stores the
 * server result, restarts the clock and hides the widgets. Update maps the seconds since Reset
 * onto stages 0 to 5, and CustomEvent runs each stage at most once, in rising order, tracked by
 * m_nProgress. The last stage calls Close, which chooses the follow-up from win or loss and the
 * arena win count, and claims the final prize from the server after the tenth win.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class OneVsOne_Result : MonoBehaviour
{
	public GameObject				m_Title_Label;
	public GameObject				m_Win_Ain;
	public GameObject				m_Win_Other;
	public GameObject				m_Score_Ain;
	public GameObject				m_Score_Other;

	/// <summary>
	/// Match result being shown; Reset replaces it, and the sequence is only meaningful after that
	/// call.
	/// </summary>
	private SCRetHeartMatchResult	m_Data = new SCRetHeartMatchResult();
	/// <summary>
	/// Highest stage already run; -1 means none, so stage 0 fires on the first frame after Reset.
	/// </summary>
	private int						m_nProgress = -1;
	/// <summary>
	/// Time.time captured by Reset; Update measures elapsed seconds from it.
	/// </summary>
	private float					m_ftTime;

	void Start()
	{
	}

	void Update()
	{
		// Under 2 s is stage 0, under 5 stage 1, under 7 stage 2, under 10 stage 3, under 11 stage
		// 4, and later stage 5; 6 s elapsed gives stage 2.
		float ftDelta = Time.time - m_ftTime;
		if (ftDelta < 2)
		{
			CustomEvent(0);
		}
		else if (ftDelta < 5)
		{
			CustomEvent(1);
		}
		else if (ftDelta < 7)
		{
			CustomEvent(2);
		}
		else if (ftDelta < 10)
		{
			CustomEvent(3);
		}
		else if (ftDelta < 11)
		{
			CustomEvent(4);
		}
		else
		{
			CustomEvent(5);
		}
	}

	private void CustomEvent(int nProgress)
	{
		// Stages only move forward: an equal or lower stage returns at once, so Close runs once
		// per Reset. A frame that jumps past a threshold, such as from 4 s to 8 s, runs only the
		// later stage.
		if (m_nProgress >= nProgress)
		{
			return;
		}

		m_nProgress = nProgress;
		switch (m_nProgress)
		{
			// 等待
			case 0:
				break;
			// 名次增减
			case 1:
				// One ScoreInfo is sent to both counters, first with sscore for m_Score_Ain and
				// then with score for m_Score_Other.
				ScoreLerp.ScoreInfo objScore = new ScoreLerp.ScoreInfo();
				objScore.bReset = true;
				objScore.ftDestNum = m_Data.sscore;
				m_Score_Ain.SetActive(true);
				m_Score_Ain.SendMessage("SetDestNum", objScore, SendMessageOptions.DontRequireReceiver);
				objScore.bReset = true;
				objScore.ftDestNum = m_Data.score;
				m_Score_Other.SetActive(true);
				m_Score_Other.SendMessage("SetDestNum", objScore, SendMessageOptions.DontRequireReceiver);
				break;
			// 胜负
			case 2:
				// Only succ equal to 1 counts as a win; any other value plays the other side's win
				// marker.
				if (m_Data.succ == 1)
				{
					m_Win_Ain.SetActive(true);
					m_Win_Ain.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					m_Win_Other.SetActive(true);
					m_Win_Other.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				}
				break;
			// 胜点奖励
			case 3:
				// The money popup appears only for a positive amount; stage 4 then asks the
				// item-get window for its next entry.
				if (m_Data.money > 0)
				{
					ItemDesc objItem = new ItemDesc();
					objItem.type = (int)EGameItemType.EITEM_TYPE_MONEY;
					objItem.FillParam(m_Data.money, 0);
					GameData.ShowItemGet(objItem);
				}
				break;
			// 下一个
			case 4:
				Base.GetInit().GetWindow("Panel-ItemGetWindow").SendMessage("NextOne", SendMessageOptions.DontRequireReceiver);
				break;
			// 下一步
			case 5:
				Close();
				break;
		}
	}

	/// <summary>
	/// A win at exactly 10 wins claims the final prize, a win below 3 goes straight to the prize
	/// panel, and any other win opens the prize tip. A loss below 3 wins opens the fail tip, and
	/// otherwise the relive panel opens, so a loss at 4 wins leads to relive.
	/// </summary>
	void Close()
	{
		// 胜利
		if (m_Data.succ == 1)
		{
			// 最后一次胜利
			if (Singleton<HeartArenaHelper>.InStance().mWins == 10)
			{
				// 请求领取最终奖励
				Singleton<HeartArenaHelper>.InStance().OnAskHeartArenaPrize(delegate(JObject resp)
				{
					// Code 2 means the claim succeeded; gems and cloth are read only then.
					int nResult = (int)resp["result"];		// 结果代码
					Debug.Log("1v1 领奖" + nResult);

					// 领取成功
					if (nResult == 2)
					{
						int nGems = (int)resp["gems"];
						int nCloth = (int)resp["cloth"];

						// 奖励显示
						ItemDesc objGems = new ItemDesc();
						objGems.type = (int)EGameItemType.EITEM_TYPE_GEM;
						objGems.FillParam(nGems, 0);
						GameData.ShowItemGet(objGems);

						ItemDesc objCloth = new ItemDesc();
						objCloth.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
						// Cloth is shown as an attire item with 1 as FillParam's second argument,
						// while gems and money use 0.
						objCloth.FillParam(nCloth, 1);
						GameData.ShowItemGet(objCloth);

						// 界面切换
						Base.GetInit().GetWindow("Panel-1v1-Result").SetActive(false);
						// After the claim, the result panel and both battle backgrounds are hidden
						// and the entry panel is reset.
						Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
						Base.GetInit().GetWindow("Panel-PK-BG-Ain").SetActive(false);
						Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
						Base.GetInit().GetWindow("Panel-PK-BG-Other").SetActive(false);
						Base.GetInit().GetWindow("Panel-1v1-Entry").SetActive(true);
						Base.GetInit().GetWindow("Panel-1v1-Entry").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
					}
					// 错误提示
					else
					{
						GameData.ShowNotice(nResult);
					}
				});
			}
			// 0,1,2打赢
			else if(Singleton<HeartArenaHelper>.InStance().mWins < 3)
			{
				// 界面切换
				Base.GetInit().GetWindow("Panel-1v1-Result").SetActive(false);
				Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
				Base.GetInit().GetWindow("Panel-PK-BG-Ain").SetActive(false);
				Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
				Base.GetInit().GetWindow("Panel-PK-BG-Other").SetActive(false);
				Base.GetInit().GetWindow("Panel-1v1-Prize").SetActive(true);
				Base.GetInit().GetWindow("Panel-1v1-Prize").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			}
			// 3~10打赢
			else
			{
				// 弹出领奖提示
				Base.GetInit().GetWindow("Panel-1v1-PrizeTip").SetActive(true);
				Base.GetInit().GetWindow("Panel-1v1-PrizeTip").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			}
		}
		// 失败
		else
		{
			// 0,1,2失败
			if (Singleton<HeartArenaHelper>.InStance().mWins < 3)
			{
				// 弹出失败提示窗口，没有复活
				Base.GetInit().GetWindow("Panel-1v1-FailTip").SetActive(true);
				Base.GetInit().GetWindow("Panel-1v1-FailTip").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			}
			// 3~10失败
			else
			{
				// Text 50203 goes to the relive panel as the argument of its Reset message.
				string strTitlt = Singleton<LanguageHelper>.InStance().FindLanguage(50203);

				// 弹出失败且复活窗口
				Base.GetInit().GetWindow("Panel-1v1-Relive").SetActive(true);
				Base.GetInit().GetWindow("Panel-1v1-Relive").SendMessage("Reset", strTitlt, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void HideAll()
	{
		// Reset calls this so the score counters and win markers start hidden until stages 1 and 2
		// turn them on.
		m_Win_Ain.SetActive(false);
		m_Win_Other.SetActive(false);
		m_Score_Ain.SetActive(false);
		m_Score_Other.SetActive(false);
	}

	void Reset(SCRetHeartMatchResult data)
	{
		m_Data = data;
		m_ftTime = Time.time;
		m_nProgress = -1;
		// The theme string from the result becomes the title.
		m_Title_Label.GetComponent<UILabel>().text = m_Data.theme;

		HideAll();
	}
}
