/*
 * Runs the results screen shown after a mission. CommitMission, called by message, resets the
 * window, records the previous grade, shows a loading panel and starts CalculateScore.
 * CalculateScore sums clothing scores, saves the worn outfit and submits the total to the server.
 * When the reply's result is 2, the callback caches the prizes, stores the score and calls
 * MissionScore_Start. That sets m_bActive and the start time, so Update walks CustomEvent through
 * timed steps 0 to 6 that animate the score, grade and quote. Steps 7 and 8 come only from
 * Score_Next and end in FlowEnd, which leaves for a story panel or the world map.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class ScoreWindow : MonoBehaviour
{
	/// <summary>
	/// Whether mission point 9 had no status record when CommitMission ran; step 6 reads it to
	/// decide whether to show the share buttons and cover panel on point 9.
	/// </summary>
	private bool m_bMission_9_IsNull = true;

	/// <summary>
	/// Score for the current run; stays 0 until the server accepts the submission, and every grade
	/// shown is derived from it through Common.MissionEvaLvByScore.
	/// </summary>
	private int m_nMissionScore;
	
	public GameObject m_MissionNameLabel;
	
	public GameObject m_Actor_S;
	public GameObject m_Actor_A;
	public GameObject m_Actor_B;
	public GameObject m_Actor_C;
	public GameObject m_Actor_F;
	
	public GameObject m_Result_S;
	public GameObject m_Result_SS;
	public GameObject m_Result_SSS;
	public GameObject m_Result_A;
	public GameObject m_Result_B;
	public GameObject m_Result_C;
	public GameObject m_Result_F;
	public GameObject m_Result_S_BG;
	public GameObject m_Result_A_BG;
	public GameObject m_Result_B_BG;
	public GameObject m_Result_C_BG;
	public GameObject m_Result_F_BG;
	public GameObject m_Text_BG;
	public GameObject m_Text;
	
	public GameObject m_Score_BG;
	
	/// <summary>
	/// Template of the mission being scored, replaced in CommitMission; its mAfterTalk list decides
	/// where FlowEnd goes.
	/// </summary>
	private MissionHelper.MissionTle m_Mission_Tle = new MissionHelper.MissionTle();

	/// <summary>
	/// Prizes from the server reply, held until step 5 shows them and then cleared.
	/// </summary>
	private List<ItemDesc> m_PrizeCache = new List<ItemDesc>();

	/// <summary>
	/// Time.time when the current sequence started; Update measures the step windows from it.
	/// </summary>
	private float m_ftTime;
	/// <summary>
	/// Set to true only by MissionScore_Start; while false, Update does nothing and Score_Next
	/// jumps straight to step 7.
	/// </summary>
	private bool m_bActive = false;
	/// <summary>
	/// Grade of the score saved before this submission, or NONE when there was no status; compared
	/// with the new grade to decide whether to mark the next point as newly opened.
	/// </summary>
	private EMissionEvaLV m_Old_Eva;
	
	public GameObject m_Button_Share;
	public GameObject m_Button_Help;
	public GameObject m_Label_Share;
	public GameObject m_Label_Help;
	public GameObject m_Sign_Share_Gold;
	public GameObject m_Sign_Share_Gem;
	public GameObject m_Sign_Help_Gold;
	public GameObject m_Sign_Help_Gem;
	
	public UIButton shareBtn;
	public UIButton helpBtn;
	
	public GameObject m_Fail_Obj;
	public GameObject m_Button_S_Tip;
	public UILabel m_Label_S_Tip;
	
	public GameObject m_Button_ToDepot;
	public UILabel m_Label_ToDepot;
	
	public GameObject m_Button_ToWorldMap;
	public UILabel m_Label_ToWorldMap;

	void Start()
	{
		// The string given here comes back as the argument of ShareEvent and picks which branch
		// runs.
		shareBtn.SetClickEvent(this.ShareEvent, "fenxiang");
		helpBtn.SetClickEvent(this.ShareEvent, "qiuzhu");
		Set_S_Tip_Label();
		SetToDepotLabel();
		UIEventListener.Get(m_Button_S_Tip).onClick = Open_FailTipWindow;
		UIEventListener.Get(m_Button_ToDepot).onClick = GoToDepot;
		UIEventListener.Get(m_Button_ToWorldMap).onClick = GoToWorldMap;
	}
	
	/// <summary>
	/// Builds the tip button text from two segments, each in its own color tag closed by [-].
	/// </summary>
	private void Set_S_Tip_Label()
	{
		string C_0 = "[FE5068]";
		string C_1 = "[A76839]";
		string C_2 = "[-]";
		
		string mStr = string.Empty;
		mStr += C_0;
		mStr += "S";
		mStr += C_2;
		mStr += C_1;
		mStr += "攻略";
		mStr += C_2;
		m_Label_S_Tip.text = mStr;
	}
	
	/// <summary>
	/// Same pattern as Set_S_Tip_Label, with the two colors in the opposite order.
	/// </summary>
	private void SetToDepotLabel()
	{
		string C_0 = "[FE5068]";
		string C_1 = "[A76839]";
		string C_2 = "[-]";
		
		string mStr = string.Empty;
		mStr += C_1;
		mStr += "去买";
		mStr += C_2;
		mStr += C_0;
		mStr += "衣服";
		mStr += C_2;
		m_Label_ToDepot.text = mStr;
	}
	
	void ShareEvent(System.Object obj)
	{
		//清空暗窗
		Base.GetInit().GetWindow("Panel-Cover-Share").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
		
		// Any argument other than the share string takes the help branch.
		if(obj.ToString() == "fenxiang")
		{
			// Random.Range with int bounds excludes the upper bound, so nShow is 0 or 1 and picks
			// one of two text pairs.
			int nShow = UnityEngine.Random.Range(0, 2);
			if( nShow == 0)
			{
				ShareManager.GetInit().Share( Singleton<LanguageHelper>.InStance().FindLanguage(50650),
		                      				  Singleton<LanguageHelper>.InStance().FindLanguage(50651), false, "http://www.share.example");
			}
			else
			{
				ShareManager.GetInit().Share( Singleton<LanguageHelper>.InStance().FindLanguage(50652),
		                      				  Singleton<LanguageHelper>.InStance().FindLanguage(50653), false, "http://www.share.example");
				
			}
		}
		else
		{
			// Help text is built from the template of the current point; with no template nothing
			// is shared.
			MissionHelper.MissionTle mMissionTle = Singleton<MissionHelper>.InStance().FindMissionTle(Singleton<PlayerHelper>.InStance().mPoint);
			if(mMissionTle!=null)
			{
				string mStrShareContent = string.Empty;
				mStrShareContent += Singleton<LanguageHelper>.InStance().FindLanguage(50655);
				mStrShareContent += string.Format("{0}",mMissionTle.mName);
				mStrShareContent += Singleton<LanguageHelper>.InStance().FindLanguage(50656);
				
				ShareManager.GetInit().Share( Singleton<LanguageHelper>.InStance().FindLanguage(50654),
		                      				  mStrShareContent, false, "http://www.share.example");
			}
		}
	}
	
	void Update()
	{
		// Nothing runs until a server-accepted score has started the sequence.
		if(!m_bActive)
			return;
		
		// Elapsed seconds pick a step: under 1 s step 0, 1–3 s step 1, 3–4 s step 2, 4–5 s step 3,
		// 5–7.5 s step 4, 7.5–9 s step 5, later step 6; e.g. 4.2 s gives step 3. CustomEvent
		// ignores any step not above m_nProgress, so each step fires once, and a window passed
		// within one frame is not run afterwards.
		float ftTime = Time.time - m_ftTime;

		if( ftTime < 1.0f )
		{
			CustomEvent(0);
		}
		else if( ftTime < 3.0f )
		{
			CustomEvent(1);
		}
		else if( ftTime < 4.0f )
		{
			CustomEvent(2);
		}
		else if( ftTime < 5.0f )
		{
			CustomEvent(3);
		}
		else if( ftTime < 7.5f )
		{
			CustomEvent(4);
		}
		else if( ftTime < 9.0f )
		{
			CustomEvent(5);
		}
		else
		{
			CustomEvent(6);
		}
	}
	
	/// <summary>
	/// Last step run, with -1 meaning none; CommitMission and MissionScore_Start set it back to -1.
	/// </summary>
	private int m_nProgress = -1;
	
	/// <summary>
	/// Runs one step of the result sequence; steps only move forward, so a call with a number lower
	/// than or equal to m_nProgress returns at once.
	/// </summary>
	private void CustomEvent(int nProgress)
	{
		if(m_nProgress >= nProgress)
			return;
		
		m_nProgress = nProgress;
		EMissionEvaLV mMissionEvaLV = EMissionEvaLV.EMISSIONEVA_LV_NONE;
		
		// The grade is recomputed from the score on every step rather than stored.
		mMissionEvaLV = Common.MissionEvaLvByScore(m_nMissionScore);
		
		switch(m_nProgress)
		{
		case 0:
			break;
		case 1:
		{
			// Step 1 restarts the score counter with the final score as its target.
			ScoreLerp.ScoreInfo mInfo = new ScoreLerp.ScoreInfo();
			mInfo.bReset = true;
			mInfo.ftDestNum = m_nMissionScore;
			m_Score_BG.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			m_Score_BG.SendMessage("SetDestNum", mInfo, SendMessageOptions.DontRequireReceiver);
			break;
		}
		case 2:
			m_Score_BG.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
			break;
		case 3:
			// Step 3 shows the background for the grade; S, SS and SSS share the S background.
			switch(mMissionEvaLV)
			{
			case EMissionEvaLV.EMISSIONEVA_LV_S:
			case EMissionEvaLV.EMISSIONEVA_LV_SS:
			case EMissionEvaLV.EMISSIONEVA_LV_SSS:
				m_Result_S_BG.SetActive(true);
				m_Result_S_BG.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				m_Result_S_BG.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
				break;
			case EMissionEvaLV.EMISSIONEVA_LV_A:
				m_Result_A_BG.SetActive(true);
				m_Result_A_BG.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				m_Result_A_BG.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
				break;
			case EMissionEvaLV.EMISSIONEVA_LV_B:
				m_Result_B_BG.SetActive(true);
				m_Result_B_BG.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				m_Result_B_BG.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
				break;
			case EMissionEvaLV.EMISSIONEVA_LV_C:
				m_Result_C_BG.SetActive(true);
				m_Result_C_BG.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				m_Result_C_BG.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
				break;
			case EMissionEvaLV.EMISSIONEVA_LV_F:
				m_Result_F_BG.SetActive(true);
				m_Result_F_BG.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				m_Result_F_BG.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
				break;
			default:
				break;
			}
			break;
		case 4:
			// Step 4 shows the grade mark itself, with separate objects for S, SS and SSS.
			switch(mMissionEvaLV)
			{
			case EMissionEvaLV.EMISSIONEVA_LV_S:
				m_Result_S.SetActive(true);
				m_Result_S.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				break;
			case EMissionEvaLV.EMISSIONEVA_LV_SS:
				m_Result_SS.SetActive(true);
				m_Result_SS.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				break;
			case EMissionEvaLV.EMISSIONEVA_LV_SSS:
				m_Result_SSS.SetActive(true);
				m_Result_SSS.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				break;
			case EMissionEvaLV.EMISSIONEVA_LV_A:
				m_Result_A.SetActive(true);
				m_Result_A.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				break;
			case EMissionEvaLV.EMISSIONEVA_LV_B:
				m_Result_B.SetActive(true);
				m_Result_B.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				break;
			case EMissionEvaLV.EMISSIONEVA_LV_C:
				m_Result_C.SetActive(true);
				m_Result_C.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				break;
			case EMissionEvaLV.EMISSIONEVA_LV_F:
				m_Result_F.SetActive(true);
				m_Result_F.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				break;
			default:
				break;
			}
			break;
		case 5:
			//显示提示
			if(mMissionEvaLV >= EMissionEvaLV.EMISSIONEVA_LV_SSS)
			{
				// Grades at SSS or above use the S quote; every other grade uses its own.
				m_Text.GetComponent<UILabel>().text = Singleton<CatHelper>.InStance().CatQuote(EMissionEvaLV.EMISSIONEVA_LV_S);
				m_Text_BG.SetActive(true);
			}
			else
			{
				m_Text.GetComponent<UILabel>().text = Singleton<CatHelper>.InStance().CatQuote(mMissionEvaLV);
				m_Text_BG.SetActive(true);
			}
			
			// Each cached prize is shown once, then the cache is emptied.
			for(int i=0; i<m_PrizeCache.Count; i++)
			{
				GameData.ShowItemGet(m_PrizeCache[i]);
			}
			
			m_PrizeCache.Clear();
			
			break;
		case 6:
		{			
			//通关界面显示用户可以操作引导用户排除没完成的
			if(mMissionEvaLV <= EMissionEvaLV.EMISSIONEVA_LV_B)
			{
				// Grades at or below B reveal m_Fail_Obj.
				m_Fail_Obj.SetActive(true);
			}
			
			if(mMissionEvaLV >= EMissionEvaLV.EMISSIONEVA_LV_SSS)
			{
				ShowShareButton();
			}
			
			// On point 9, when it had no status before this run, the share buttons and the share
			// cover panel are shown whatever the grade.
			if(m_bMission_9_IsNull && Singleton<PlayerHelper>.InStance().mPoint == 9)
			{
				ShowShareButton();
				
				Base.GetInit().GetWindow("Panel-Cover-Share").SetActive(true);
				Base.GetInit().GetWindow("Panel-Cover-Share").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			}
			break;
		}
		// Steps 7 and 8 are reached only through Score_Next, never by Update.
		case 7:
		{
			// At SSS or above the egg panel opens with the score; otherwise the flow ends here.
			if(mMissionEvaLV >= EMissionEvaLV.EMISSIONEVA_LV_SSS)
			{
				Base.GetInit().GetWindow("Panel-Egg").SetActive(true);
				Base.GetInit().GetWindow("Panel-Egg").SendMessage("Reset", m_nMissionScore, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				FlowEnd();
			}
			break;
		}
		case 8:
		{
			FlowEnd();
			break;
		}
		default:
			break;
		}
	}

	/// <summary>
	/// Shows both buttons with gem icons; each count label reads 10 while the player's mShareCount
	/// is 0 or less, otherwise 0.
	/// </summary>
	private void ShowShareButton()
	{
		m_Button_Share.SetActive(true);
		m_Button_Help.SetActive(true);
			
		string shareCount = "10";
		if(Singleton<PlayerHelper>.InStance ().mShareCount > 0)
		{
			shareCount = "0";
		}
		
		m_Sign_Share_Gold.SetActive(false);
		m_Sign_Share_Gem.SetActive(true);
		// The label is the language-table text followed by the count, each wrapped in its own
		// color tag.
		m_Label_Share.GetComponent<UILabel>().text = string.Format("{0}{1}{2}{3}{4}{5}",
			                                                           "[3D2839]",Singleton<LanguageHelper>.InStance().FindLanguage(50658),"[-]",
			                                                           "[FF7F34]",shareCount,"[-]");
			
		string helpCount = "10";
		if(Singleton<PlayerHelper>.InStance ().mShareCount > 0)
		{
			helpCount = "0";
		}
			
		m_Sign_Help_Gold.SetActive(false);
		m_Sign_Help_Gem.SetActive(true);
		m_Label_Help.GetComponent<UILabel>().text = string.Format("{0}{1}{2}{3}{4}{5}",
			                                                          "[3D2839]",Singleton<LanguageHelper>.InStance().FindLanguage(50659),"[-]",
			                                                          "[FF7F34]",helpCount,"[-]");
	}
	
	/// <summary>
	/// Leaves the results screen by hiding the character and every result element. It then opens
	/// the story panel when the template has after-talk and quick-mission mode is off. Otherwise it
	/// shows the loading overlay and switches to the world map after 1.45 s.
	/// </summary>
	private void FlowEnd()
	{
		Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().m_Girl.SetActive(false);
				
		HideAll();
		
		Base.GetInit().GetWindow("Panel-MissionScore").SetActive(false);
			
		if(m_Mission_Tle != null)
		{
			if(m_Mission_Tle.mAfterTalk.Count > 0 && !PrizePreviewWindow.m_bQuickMission)
			{
				//跳转到剧情面板
				Base.GetInit().DeleteWindow("Panel-MissionScore");
				Base.GetInit().GetWindow("Panel-Event").SetActive(true);
				Base.GetInit().GetWindow("Panel-Event").SendMessage("Reset",m_Mission_Tle.mMissionID,SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				SmallLoading.GetInit().Open(5.0f, true);
				// Invoke finds ToWorldMap by name, so renaming that method breaks this call
				// without a compile error.
				Invoke("ToWorldMap",1.45f);
			}
		}
	}
	
	/// <summary>
	/// Removes the results panel, opens and resets the world map window, then asks Base to change
	/// level.
	/// </summary>
	private void ToWorldMap()
	{
		Base.GetInit().DeleteWindow("Panel-MissionScore");
		Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
		Base.GetInit().transform.SendMessage("ChangeLevel",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Sets the score counter target to 0 and hides every actor, grade and background object and
	/// the quote, so the next run starts from a blank window.
	/// </summary>
	private void HideAll()
	{
		m_Score_BG.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		ScoreLerp.ScoreInfo mInfo = new ScoreLerp.ScoreInfo();
		mInfo.bReset = true;
		mInfo.ftDestNum = 0;
		m_Score_BG.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		m_Score_BG.SendMessage("SetDestNum", mInfo, SendMessageOptions.DontRequireReceiver);
		
		m_Actor_S.SetActive(false);
		m_Actor_A.SetActive(false);
		m_Actor_B.SetActive(false);
		m_Actor_C.SetActive(false);
		m_Actor_F.SetActive(false);
		m_Result_S.SetActive(false);
		m_Result_SS.SetActive(false);
		m_Result_SSS.SetActive(false);
		m_Result_A.SetActive(false);
		m_Result_B.SetActive(false);
		m_Result_C.SetActive(false);
		m_Result_F.SetActive(false);
		m_Result_S_BG.SetActive(false);
		m_Result_A_BG.SetActive(false);
		m_Result_B_BG.SetActive(false);
		m_Result_C_BG.SetActive(false);
		m_Result_F_BG.SetActive(false);
		m_Text_BG.SetActive(false);
		m_Text.GetComponent<UILabel>().text = string.Empty;
	}
	
	/// <summary>
	/// Message handler for advancing past the automatic steps. While active it does nothing before
	/// step 6, then goes to 7 and next to 8. When inactive, for example after a rejected
	/// submission, it jumps to step 7 unless step 7 already ran.
	/// </summary>
	private void Score_Next()
	{
		if(m_bActive)
		{
			if(m_nProgress < 6)
				return;
			
			if(m_nProgress < 7)
				CustomEvent(7);
			else
				CustomEvent(8);
		}
		else
		{
			CustomEvent(7);
		}
		
		Debug.Log(string.Format("Score_Next {0} {1} {2}",
		                        m_bActive,
		                        m_nProgress,
		                        m_nMissionScore));
	}

	/// <summary>
	/// Entry point for a new result. It clears state and loads the template for the current point,
	/// stopping if there is none. It then hides the share, help and fail controls and records the
	/// previous grade and whether point 9 had a status. Last, it shows the loading panel and starts
	/// CalculateScore.
	/// </summary>
	private void CommitMission()
	{
		m_bActive = false;
		m_nMissionScore = 0;
		m_ftTime = Time.time;
		m_nProgress = -1;
		
		m_Mission_Tle = Singleton<MissionHelper>.InStance().FindMissionTle(Singleton<PlayerHelper>.InStance().mPoint);
		if(m_Mission_Tle == null)
		{
			Debug.Log("向服务器提交任务，任务模板为空");
			return;
		}
		if(m_Mission_Tle != null)
		{
			m_MissionNameLabel.GetComponent<UILabel>().text = string.Format("{0}",m_Mission_Tle.mName);
		}
		m_Button_Share.SetActive(false);
		m_Button_Help.SetActive(false);
		m_Fail_Obj.SetActive(false);
		
		m_Text_BG.SetActive(false);
		m_Text.GetComponent<UILabel>().text = string.Empty;
		
		//这里通过与服务器通讯完改变关卡状态
		MissionStatus missionStatus = Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(Singleton<PlayerHelper>.InStance().mPoint);
		if(missionStatus == null)
		{
			m_Old_Eva = EMissionEvaLV.EMISSIONEVA_LV_NONE;
		}
		else
		{
			m_Old_Eva = Common.MissionEvaLvByScore(missionStatus.score);
		}
		
		MissionStatus mMissionStatus9 = Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(9);
		if(mMissionStatus9 == null)
		{
			m_bMission_9_IsNull = true;
		}
		else
		{
			m_bMission_9_IsNull = false;
		}
		
		Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-LoadingWindow").SendMessage("Reset",0,SendMessageOptions.DontRequireReceiver);
		StartCoroutine(CalculateScore());
	}

	/// <summary>
	/// Sums clothing scores, waits one frame, hides the loading panel, saves the worn outfit and
	/// submits the total; everything after that happens in the server callback.
	/// </summary>
	IEnumerator CalculateScore()
	{
		//计算当前分数
		m_nMissionScore = 0;
		int nScore = 0;
		int i=0;
		
		// Each of the 16 part slots holding an item id above 0 adds that item's score for the
		// current point.
		for(i=0;i< 16; i++)
		{
			int nAttire = GameData.GetAvtInfo((AttireTle.EAvtPart)i);
			if(nAttire > 0)
			{
				nScore += Singleton<MissionHelper>.InStance().MissionEvaluateClothScore(Singleton<PlayerHelper>.InStance().mPoint, nAttire);
			}
			
		}
		
		// Resumes on the next frame.
		yield return true;
		
		Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(false);
		
		// The worn outfit is saved before the server answers, so it is kept even if the submission
		// is rejected.
		RecordThisAvt();
		
		// The server gets the point id converted from mPoint, while the local lookups above use
		// mPoint directly.
		int nPoint = GameData.MissionID_To_MissionPointID(Singleton<PlayerHelper>.InStance().mPoint);
		
		Singleton<PlayerMissionHelper>.InStance().OnAskFinishMapMission(nPoint,
		                                                                nScore,
		                                                                (resp) =>
		{
			int nResult = (int)resp["result"];
			// Only result 2 leads to the score sequence; any other result shows a notice and
			// leaves the window inactive with score 0.
			if(nResult == 2)
			{
				// Each gift entry becomes an ItemDesc from its integer type and param fields.
				JArray array = JArray.Parse(resp["gift"].ToString());
				for(int j=0; j<array.Count ; j++)
				{
					ItemDesc desc = new ItemDesc();
					desc.type = (int)array[j]["type"];
					desc.param = (int)array[j]["param"];
					m_PrizeCache.Add(desc);
				}
				
				// The score is stored only here, so RecordBestAvt and the grade below use the
				// accepted value.
				m_nMissionScore = nScore;
				
				RecordBestAvt();
				GameData.Dispose_MissionData();
				
				EMissionEvaLV mMissionEvaLV = Common.MissionEvaLvByScore(m_nMissionScore);
				// Moving from a grade at or below B to A or better marks the next point as new.
				// This happens only when that point is on the same map and its id does not exceed
				// nMaxActivePoint.
				if(m_Old_Eva <= EMissionEvaLV.EMISSIONEVA_LV_B 
				   && mMissionEvaLV >= EMissionEvaLV.EMISSIONEVA_LV_A)
				{
					//设置开启新关卡遮罩
					MissionPoint mMissionPoint = Singleton<MapHelper>.InStance().FindMapMissionPoint(nPoint);
					if(mMissionPoint!=null)
					{
						MissionPoint mToMissionPoint = Singleton<MapHelper>.InStance().FindMapMissionPoint(mMissionPoint.nNextPoint);
						if(mToMissionPoint!=null)
						{
							if(mMissionPoint.nMap == mToMissionPoint.nMap)//不在同一场景则不处理
							{
								if(mToMissionPoint.nID <= Singleton<PlayerHelper>.InStance().nMaxActivePoint)
								{
									Base.m_nNewMissionPoint = mToMissionPoint.nID;
								}
							}
						}
					}
				}
				
				MissionScore_Start();
			}
			else
			{
				GameData.ShowNotice(nResult);
			}
		});
	}

	/// <summary>
	/// Starts the timed sequence from step 0 and shows the character pose for the grade; S, SS and
	/// SSS share one pose.
	/// </summary>
	void MissionScore_Start()
	{
		m_bActive = true;
		m_ftTime = Time.time;
		m_nProgress = -1;
		
		EMissionEvaLV mMissionEvaLV = Common.MissionEvaLvByScore(m_nMissionScore);
		
		switch(mMissionEvaLV)
		{
		case EMissionEvaLV.EMISSIONEVA_LV_S:
		case EMissionEvaLV.EMISSIONEVA_LV_SS:
		case EMissionEvaLV.EMISSIONEVA_LV_SSS:
			m_Actor_S.SetActive(true);
			break;
		case EMissionEvaLV.EMISSIONEVA_LV_A:
			m_Actor_A.SetActive(true);
			break;
		case EMissionEvaLV.EMISSIONEVA_LV_B:
			m_Actor_B.SetActive(true);
			break;
		case EMissionEvaLV.EMISSIONEVA_LV_C:
			m_Actor_C.SetActive(true);
			break;
		case EMissionEvaLV.EMISSIONEVA_LV_F:
			m_Actor_F.SetActive(true);
			break;
		default:
			break;
		}
		
		if(m_Mission_Tle != null)
		{
			m_MissionNameLabel.GetComponent<UILabel>().text = string.Format("{0}",m_Mission_Tle.mName);
		}
	}

	/// <summary>
	/// Saves the current outfit under prefix, point and player name; e.g. point 3 gives
	/// LastAvt-Mission-3 followed by the name.
	/// </summary>
	private void RecordThisAvt()
	{
		
		string mStrKey = string.Format("{0}{1}{2}","LastAvt-Mission-",Singleton<PlayerHelper>.InStance().mPoint,Singleton<PlayerHelper>.InStance().mName);
		string mStrValue = GameData.AvtData_To_String(GameData.m_Avt);
		
		PlayerPrefs.SetString(mStrKey, mStrValue);
		PlayerPrefs.Save();
	}
	
	private void RecordBestAvt()
	{
		string mStrKeyScore = string.Format("{0}{1}{2}","BestScore-Mission-",Singleton<PlayerHelper>.InStance().mPoint,Singleton<PlayerHelper>.InStance().mName);
		// GetInt returns 0 for a missing key, so a first accepted score of 0 or more is saved; an
		// equal score also replaces the saved outfit.
		int nBestScore = PlayerPrefs.GetInt(mStrKeyScore);
		
		if(m_nMissionScore >= nBestScore)
		{
			string mStrKeyAvt = string.Format("{0}{1}{2}","BestAvt-Mission-",Singleton<PlayerHelper>.InStance().mPoint,Singleton<PlayerHelper>.InStance().mName);
			string mStrValue = GameData.AvtData_To_String(GameData.m_Avt);
			
			PlayerPrefs.SetInt(mStrKeyScore, m_nMissionScore);
			PlayerPrefs.SetString(mStrKeyAvt, mStrValue);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Opens and resets the fail tip window; the results screen is left as it is.
	/// </summary>
	private void Open_FailTipWindow(GameObject go)
	{
		Base.GetInit().GetWindow("Panel-FailTipWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-FailTipWindow").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Leaves like FlowEnd's world-map branch but to the depot: the loading overlay opens for 1.5 s
	/// and ToDepot is invoked by name after 1.45 s.
	/// </summary>
	private void GoToDepot(GameObject go)
	{
		Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().m_Girl.SetActive(false);
		
		HideAll();
		
		Base.GetInit().GetWindow("Panel-MissionScore").SetActive(false);
		
		SmallLoading.GetInit().Open(1.5f, true);
		Invoke("ToDepot",1.45f);
	}
	
	/// <summary>
	/// Removes the results panel and opens the depot, passing source 2 and then the AVTMAX part to
	/// its Reset.
	/// </summary>
	private void ToDepot()
	{
		Base.GetInit().DeleteWindow("Panel-MissionScore");
		Base.GetInit().GetWindow("Panel-DepotWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("SetSource",2,SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("Reset",AttireTle.EAvtPart.AVTMAX,SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Same exit sequence as FlowEnd's world-map branch, available from the button at any step.
	/// </summary>
	private void GoToWorldMap(GameObject go)
	{
		Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().m_Girl.SetActive(false);
		
		HideAll();
		
		Base.GetInit().GetWindow("Panel-MissionScore").SetActive(false);
		
		SmallLoading.GetInit().Open(5.0f, true);
		Invoke("ToWorldMap",1.45f);
	}
}
