/*
 * Shows the 1v1 arena ranking as a scrolling list along with the player's own place. Start builds
 * a pool of 50 rows under m_PosObj and sends scroll limits by message to other components on this
 * object. Reset empties the list, rewinds the scroll and posts a ranking request. The reply fills
 * the rows through SetData and finds the player's rank by name. RefreshElement recomputes the
 * scroll range from the entry count and shows one row per entry.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class OneVsOne_Taxis : MonoBehaviour
{
	public GameObject		m_Title_Label;
	public GameObject		m_AinInfo_Label;
	public GameObject		m_Element_Prefab;
	public GameObject		m_PosObj;
	public UIButton			shareBtn = null;


	/// <summary>
	/// Scroll bounds in world units, passed on through the SetMinTop and SetMaxTop messages.
	/// </summary>
	private float			m_ftMinTop;
	private float			m_ftMaxTop;
	private float			m_ftDest_Y;

	private List<LadiesHeartArenaRankingScore>	m_Data = new List<LadiesHeartArenaRankingScore>();
	private List<GameObject>	m_ElementList = new List<GameObject>();

	/// <summary>
	/// Layout values are multiplied by 0.001041667 before use, so the top of 570 becomes about
	/// 0.594.
	/// </summary>
	private float			m_ftLeft = -440;
	private float			m_ftTop = 570;
	private float			m_ftVSpace = 130;
	/// <summary>
	/// Size of the row pool; RefreshElement fills only existing rows, so entries past the 50th are
	/// not shown.
	/// </summary>
	private int				m_nElementNum = 50;
	/// <summary>
	/// Rows visible at once; each entry past 8 extends the scroll range by one row spacing.
	/// </summary>
	private int				m_nElementNumPerPage = 8;

	/// <summary>
	/// The player's 1-based rank, or 0 when not listed; the share text uses it.
	/// </summary>
	private int				m_Rank;

	void Start()
	{
		// 分享
		shareBtn.SetClickEvent(ShareEvent, string.Empty);

		// 设定标题
		m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50217);

		// 生成列表
		float ftLeft = m_ftLeft * 0.001041667f;
		float ftTop = m_ftTop * 0.001041667f;
		float ftVSpace = m_ftVSpace * 0.001041667f;
		
		m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f, 0);
		
		m_ftMinTop = m_ftTop * 0.001041667f;
		SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
		m_ftDest_Y = m_ftTop * 0.001041667f;
		SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);
		
		for (int i = 0; i < m_nElementNum; i++)
		{
			// Rows stack downward from the top, one spacing apart, numbered 1 to 50 through
			// SetIndex.
			GameObject obj = (GameObject)Instantiate(m_Element_Prefab, new Vector3(ftLeft, ftTop, 0), Quaternion.identity);
			obj.transform.parent = m_PosObj.transform;
			obj.SendMessage("SetIndex", i + 1, SendMessageOptions.DontRequireReceiver);

			ftTop -= ftVSpace;

			m_ElementList.Add(obj);
		}

		// With no data loaded yet, this hides every row.
		RefreshElement();
	}

	private void ShareEvent(object obj)
	{
		var message = string.Empty;
		message += Singleton<LanguageHelper>.InStance().FindLanguage(50218);
		// The share message is text 50218, the rank, then text 50219; a rank of 0 is inserted as
		// is.
		message += string.Format("{0}", m_Rank);
		message += Singleton<LanguageHelper>.InStance().FindLanguage(50219);
		var title = Singleton<LanguageHelper>.InStance().FindLanguage(50220);

		ShareManager.GetInit().Share(title, message, false, "http://www.game-portal.example");
	}

	void Reset()
	{
		// 重置基础数据
		m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f, 0);
		
		m_ftMinTop = m_ftTop * 0.001041667f;
		SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
		m_ftDest_Y = m_ftTop * 0.001041667f;
		SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);
		SendMessage("ResetForce", SendMessageOptions.DontRequireReceiver);
		m_Data.Clear();
		RefreshElement();
		m_AinInfo_Label.GetComponent<UILabel>().text = string.Empty;

		// 发送排行榜请求
		CSAskHeartArenaRanking objAsk = new CSAskHeartArenaRanking();
		objAsk.uid = Singleton<PlayerHelper>.InStance().mUID;

		UnityHttpHelper.InStance().Post(objAsk, 10000, delegate(JObject resp)
		{
			int nResult = (int)resp["result"];		// 结果代码

			Debug.Log(string.Format("排行榜 1v1 {0}", nResult));
			// 请求成功
			if (nResult == 2)
			{
				List<LadiesHeartArenaRankingScore> data = new List<LadiesHeartArenaRankingScore>();
				// Each entry supplies a name and a score; a score that isn't integer text makes
				// int.Parse throw.
				JArray ranks = JArray.Parse(resp["ranking"].ToString());
				for (int i = 0; i < ranks.Count; ++i)
				{
					LadiesHeartArenaRankingScore rank = new LadiesHeartArenaRankingScore();
					rank.name = ranks[i]["name"].ToString();
					rank.score = int.Parse(ranks[i]["score"].ToString());
					data.Add(rank);
				}

				SetData(data);
				// FindIndex gives -1 when the player's name is absent, so adding 1 yields 0, the
				// no-score case; with duplicate names the first match wins.
				SetAinRank(data.FindIndex(r => r.name == Singleton<PlayerHelper>.InStance().mName) + 1);
			}
			// 错误提示
			else
			{
				GameData.ShowNotice(nResult);
			}
		});
	}

	void SetAinRank(int nRank)
	{
		m_Rank = nRank;

		// 自己无成绩
		if (nRank == 0)
		{
			m_AinInfo_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50221);
		}
		// 自己有成绩
		else
		{
			string strInfo = string.Empty;

			strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50222);
			strInfo += string.Format("{0}", nRank);
			strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50223);

			m_AinInfo_Label.GetComponent<UILabel>().text = strInfo;
		}
	}

	void SetData(List<LadiesHeartArenaRankingScore> data)
	{
		m_Data = data;
		RefreshElement();
	}

	void RefreshElement()
	{
		// With 20 entries and 8 per page, max top is min top plus 0.1354 × 12, about 1.625. Below
		// 8 entries the result falls under min top and is clamped, so nothing scrolls.
		m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * (m_Data.Count - m_nElementNumPerPage);
		if (m_ftMaxTop < m_ftMinTop)
		{
			m_ftMaxTop = m_ftMinTop;
		}
		SendMessage("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);

		// Row i shows entry i; rows past the entry count are hidden.
		for (int i = 0; i < m_ElementList.Count; i++)
		{
			// 无数据
			if (i >= m_Data.Count)
			{
				m_ElementList[i].SetActive(false);
			}
			// 有数据
			else
			{
				m_ElementList[i].SetActive(true);
				m_ElementList[i].SendMessage("SetData", m_Data[i], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void Close()
	{
		// Closing deactivates and deletes the ranking window, then shows the entry panel again.
		Base.GetInit().GetWindow("Panel-1v1Taxis").SetActive(false);
		Base.GetInit().DeleteWindow("Panel-1v1Taxis");
		Base.GetInit().GetWindow("Panel-1v1-Entry").SetActive(true);
	}
}
