/*
 * Holds a transition screen for m_ftDuration seconds, then opens the screen named by a
 * TransitionInfo. SetTransition stores the info and the start time. Update polls each frame; once
 * the time is up, it runs the chosen step once and hides this object. The mission branch swaps the
 * dress-up panel for mission scoring. The theme branch adds the score, then either resets the
 * theme UI for another theme or submits the total and opens the ranking.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class TransitionWindow : MonoBehaviour
{
	//过场之后去哪里
	public enum ETransitionTo
	{
		MissionScore,		//任务评分
		ThemeScore,			//主题赛评分
	}

	public class TransitionInfo
	{
		public ETransitionTo info;
		public uint nID;		//主题赛: 分数
	}

	public float m_ftDuration = 1.0f;

	private TransitionInfo m_Info = null;
	private float m_ftStartTime;

	void SetTransition(TransitionInfo info)
	{
		m_Info = info;
		m_ftStartTime = Time.time;
	}

	void Update()
	{
		if (m_Info == null)
		{
			return;
		}
		if (m_ftStartTime + m_ftDuration > Time.time)
		{
			return;
		}

		// m_Info is cleared before dispatch so the step runs only once, even if the object stays
		// active.
		TransitionInfo info = m_Info;
		m_Info = null;

		switch (info.info)
		{
			case ETransitionTo.MissionScore:
				ToMissionScore();
				break;
			case ETransitionTo.ThemeScore:
				ToThemeScore((int)info.nID);
				break;
			default:
				break;
		}
		gameObject.SetActive(false);
	}

	void ToMissionScore()
	{
		Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);
		Base.GetInit().DeleteWindow("Panel-ChangeClothing");

		Base.GetInit().GetWindow("Panel-MissionScore").SetActive(true);
		Base.GetInit().GetWindow("Panel-MissionScore").SendMessage("CommitMission", SendMessageOptions.DontRequireReceiver);
	}

	void ToThemeScore(int nScore)
	{
		Base.GetInit().SendMessage("TotalScore_Add", nScore, SendMessageOptions.DontRequireReceiver);
		Base.GetInit().SendMessage("ThemeProgressAdd", SendMessageOptions.DontRequireReceiver);
		// A non-zero GetOneTheme leads to the next theme, and no score is posted yet.
		if (Base.GetInit().GetOneTheme() != 0)
		{
			//下一个主题
			Base.GetInit().GetWindow("Panel-Theme-UI").SendMessage("Reset", EUI_Type.Theme, SendMessageOptions.DontRequireReceiver);
			return;
		}

		CSAskCompetitionCommitScore sPacket = new CSAskCompetitionCommitScore();
		sPacket.score = Base.GetInit().m_nTheme_Total;
		sPacket.uid = Singleton<PlayerHelper>.InStance().mUID;
		sPacket.name = Singleton<PlayerHelper>.InStance().mName;

		UnityHttpHelper.InStance().Post(sPacket, 10000, (JObject resp) =>
		{
			int nResult = (int)resp["result"];
			if (nResult == 2)
			{
				Base.GetInit().GetWindow("Panel-Theme-BG").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
				Base.GetInit().GetWindow("Panel-Theme-BG").SetActive(false);
				Base.GetInit().GetWindow("Panel-Theme-UI").SetActive(false);

				Base.GetInit().GetWindow("Panel-Theme-Taxis").SetActive(true);
				Base.GetInit().GetWindow("Panel-Theme-Taxis").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				GameData.ShowNotice(nResult);
			}
		});
	}
}
