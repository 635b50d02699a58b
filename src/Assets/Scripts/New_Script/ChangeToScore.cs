/*
 * Submits the player's current outfit, with PlayerHelper's eye, mouth and adorn IDs merged in, to
 * one of five modes chosen by m_eType. A click is refused first when no main garment is worn.
 * After that, mission and theme modes start a transition window, beauty and display modes post a
 * join request, and PK commits a challenge avatar. GetScore totals a theme score from the
 * competition table, and the Post callbacks react to server result codes. An exception thrown
 * while the click handler runs is caught and logged.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class ChangeToScore : MonoBehaviour 
{
	/// <summary>
	/// Selects the OnClick branch. Values other than MissionChange, Beauty, Display, Theme and PK
	/// do nothing after the clothing check.
	/// </summary>
	public EUI_Type m_eType;
	
	void OnClick()
	{
	    try
		{
			// Looked up on every click, but only the Theme branch uses it, to read the current
			// theme ID.
			GameObject objUI = GameObject.FindWithTag("UI");
			
			// 没有穿衣服
			if (ClothingIsNull())
			{
				// Shows a confirm window with a localized message and spawns the mustAttire
				// prefab, when that resource loads, destroying it after 5 seconds. It then returns
				// without submitting anything.
				Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset",Singleton<LanguageHelper>.InStance().FindLanguage(50176),SendMessageOptions.DontRequireReceiver);
				
				Object res  = Resources.Load("mustAttire");
				if(null != res)
				{
					GameObject obj = (GameObject)GameObject.Instantiate(res);
					GameObject.Destroy(obj,5);
				}
				return;
			}
	
			// The eye, mouth and tattoo slots are taken from PlayerHelper's mEyes, mMouth and
			// mAdorn in place of the values GameData.m_Avt held for them.
			AvtData avt = new AvtData();
			avt = GameData.m_Avt;
			avt.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
			avt.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth;
			avt.nTattoo_ID = Singleton<PlayerHelper>.InStance().mAdorn;
			
			if (m_eType == EUI_Type.MissionChange)
			{
				// Mission mode needs at least 3 power. With GetPower() returning 2, the pay tip
				// opens for power and the click ends.
				if (Singleton<PlayerHelper>.InStance().GetPower() < 3)
				{
					Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
					Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Power, SendMessageOptions.DontRequireReceiver);
					return;
				}
				
				// Starts the MissionScore transition with nID 0, then tells the clothing panel to
				// Play_Complete.
				TransitionWindow.TransitionInfo info = new TransitionWindow.TransitionInfo();
				info.info = TransitionWindow.ETransitionTo.MissionScore;
				info.nID = 0;
				Base.GetInit().GetWindow("Panel-TransitionWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-TransitionWindow").SendMessage("SetTransition", info, SendMessageOptions.DontRequireReceiver);
				
				Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("Play_Complete", SendMessageOptions.DontRequireReceiver);
			}
			else
			if (m_eType == EUI_Type.Beauty)
			{
				CSAskJoinBeautyContest reqctx = new CSAskJoinBeautyContest();
				
				// Only the avatar string goes into this request; JoinBeauty adds the player's uid
				// and name.
				reqctx.avt = GameData.AvtData_To_String(avt);
				
				JoinBeauty(reqctx);
			}
			else
			if (m_eType == EUI_Type.Display)
			{
				CSAskJoinFlashing reqctx = new CSAskJoinFlashing();
				
				reqctx.avt = GameData.AvtData_To_String(avt);
				// Display mode sends both the avatar string and its score from
				// GameData.AvtData_To_Score.
				reqctx.score = GameData.AvtData_To_Score(avt);
				
				Join_Flashing(reqctx);
			}
			else
			if (m_eType == EUI_Type.Theme)
			{
				int nThemeID = objUI.GetComponent<Base>().GetOneTheme();
				
				CompetitionThemeDetail compe = Singleton<CompetitionThemeTleHelper>.InStance().FindCompetTheme((uint)nThemeID);
				// If FindCompetTheme cannot resolve the theme, the click ends silently.
				if (compe == null)
				{
					return;
				}
				
				int nScore = GetScore(avt,compe);
				
				TransitionWindow.TransitionInfo info = new TransitionWindow.TransitionInfo();
				info.info = TransitionWindow.ETransitionTo.ThemeScore;
				// The theme score travels to the transition window in nID, cast to uint.
				info.nID = (uint)nScore;
				
				Base.GetInit().GetWindow("Panel-TransitionWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-TransitionWindow").SendMessage("SetTransition",info,SendMessageOptions.DontRequireReceiver);
			}
			else
			if (m_eType == EUI_Type.PK)
			{
				// The avatar string and score are stored on ChallengeHelper before the commit
				// call, which is given only the response callback.
				Singleton<ChallengeHelper>.InStance().mChallengeAvts = GameData.AvtData_To_String(avt);
				Singleton<ChallengeHelper>.InStance().mChallengeScore = GameData.AvtData_To_Score(avt);
				Singleton<ChallengeHelper>.InStance().OnAskCommitChalleageAvt(
					(JObject resp) =>
					{
						// Result 2 opens the newbie tip with a localized message; any other result
						// goes to GameData.ShowNotice.
						int nResult = (int)resp["result"];
						if (2 == nResult)
						{
							Base.GetInit().GetWindow("Panel-NewbieTipWindow").SetActive(true);
							Base.GetInit().GetWindow("Panel-NewbieTipWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50177), SendMessageOptions.DontRequireReceiver);
											
						}
						else
						{
							GameData.ShowNotice(nResult);
						}
					}
				 	);
				 	
			}
			
	    }
	    catch (System.Exception e)
		{
			// Logs the exception with a MemoryErr_ prefix, so a failure in any branch ends the
			// click without further handling.
			Debug.Log("MemoryErr_" + e.ToString());
		}
	}


	/// <summary>
	/// Returns true only when the up dress, down dress, one-piece and coat IDs are all 0 or below.
	/// Hair, shoes, stockings and accessories do not count, so an avatar wearing only shoes is
	/// treated as unclothed.
	/// </summary>
	bool ClothingIsNull()
	{
		if (GameData.m_Avt.nUpDress_ID > 0)
		{
			return false;	
		}
		
		if (GameData.m_Avt.nDownDress_ID > 0)
		{
			return false;	
		}
		
		if (GameData.m_Avt.nOnePieceDress_ID > 0)
		{
			return false;	
		}
		
		if (GameData.m_Avt.nCoat_ID > 0)
		{
			return false;	
		}
		
		return true;
	}
	
	#region 参加炫耀大赛，并上传衣装数据
	/// <summary>
	/// 请求参加炫耀大赛。
	/// </summary>
	/// <param name="data">衣装数据包。</param>
	void Join_Flashing(CSAskJoinFlashing data)
	{
		// Builds a fresh request from the player's mUID and mName, plus the avatar string and
		// score carried in data; no other field of data is read.
		CSAskJoinFlashing reqctx = new CSAskJoinFlashing();
		
		reqctx.uid = Singleton<PlayerHelper>.InStance().mUID;
		reqctx.name = Singleton<PlayerHelper>.InStance().mName;
		reqctx.avt = data.avt;
		reqctx.score = data.score;
		
		// The callback logs the result. Result 2 opens the newbie tip, 12 and 19 each open a
		// NoneButton CueWindow with its own localized text, and other results are only logged.
		UnityHttpHelper.InStance().Post(reqctx, 10000, delegate(JObject respctx)
		{
			int nResult = (int)respctx["result"];
			
			DebugLogManager.Log("请求参加炫耀大赛操作结果:" + nResult);
			if (2 == nResult)
			{
				Base.GetInit().GetWindow("Panel-NewbieTipWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-NewbieTipWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50170), SendMessageOptions.DontRequireReceiver);
								
			}
			else
			if(12 == nResult)
			{
				CueWindow.GetInit().Open(Singleton<LanguageHelper>.InStance().FindLanguage(50171),E_CueType.NoneButton,null,null,"确定","取消",null);
			}
			else
			if(19 == nResult)
			{
				CueWindow.GetInit().Open(Singleton<LanguageHelper>.InStance().FindLanguage(50172),E_CueType.NoneButton,null,null,"确定","取消",null);
			}
		}
		);
	}
	#endregion
	
	// 参加评选大赛
	void JoinBeauty( CSAskJoinBeautyContest data )
	{
		// Works like Join_Flashing but without a score: uid and name come from PlayerHelper, and
		// only the avatar string is copied from data.
		CSAskJoinBeautyContest reqctx = new CSAskJoinBeautyContest();
		
		reqctx.uid = Singleton<PlayerHelper>.InStance().mUID;
		reqctx.name = Singleton<PlayerHelper>.InStance().mName;
		reqctx.avt = data.avt;
		
		UnityHttpHelper.InStance().Post(reqctx, 10000, delegate(JObject respctx)
		{
			int nResult = (int)respctx["result"];
			
			DebugLogManager.Log("请求参加评选大赛操作结果:" + nResult);
			// After the tip, result 2 also fires EACTION_EVENT_BEAUTYCONTEST_JOINCOMPLETE. Results
			// 12 and 19 use a OneButton CueWindow, and every other result goes to
			// GameData.ShowNotice.
			if (2 == nResult)
			{
				Base.GetInit().GetWindow("Panel-NewbieTipWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-NewbieTipWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50173), SendMessageOptions.DontRequireReceiver);
				
				Singleton<GameEventDispatcher>.InStance().OnActiveEvent(EGameActionDefine.EACTION_EVENT_BEAUTYCONTEST_JOINCOMPLETE, 0, 0);
			}
			else
			if(12 == nResult)
			{
				CueWindow.GetInit().Open(Singleton<LanguageHelper>.InStance().FindLanguage(50174),E_CueType.OneButton,null,null,"确定","取消",null);
			}
			else
			if(19 == nResult)
			{
				CueWindow.GetInit().Open(Singleton<LanguageHelper>.InStance().FindLanguage(50175),E_CueType.OneButton,null,null,"确定","取消",null);
			}
			else
			{
				GameData.ShowNotice(nResult);
			}
		}
		);
	}

	/// <summary>
	/// For each scored avatar slot, adds the value paired with the first matching ID in that slot's
	/// row: mCloths[k] lists item IDs, and mClothVal[k] holds their values at the same positions.
	/// Rows used are 1 hair, 2 up dress, 3 down dress, 4 coat, 5 stocking, 6 shoes, 7 one-piece,
	/// and 8 to 15 head, ear, neck, hand, middle, leg, other and bag. Eye, mouth and tattoo are not
	/// scored. For example, hair ID 1005 at index 2 of mCloths[1], with mClothVal[1][2] equal to 30
	/// and no other match, gives 30.
	/// </summary>
	int GetScore(AvtData avtData , CompetitionThemeDetail compe)
	{
		int nScore = 0;
		uint[] nClothID = null;
		uint[] nClothVal = null;
		
		nClothID = compe.mCloths[1];
		nClothVal = compe.mClothVal[1];
		
		// Each loop stops at the first match, so a repeated ID in a row counts once. mClothVal[k]
		// must be at least as long as mCloths[k], or the indexing throws.
		for (int i = 0; i < nClothID.Length; i++)
		{
			if (avtData.nHair_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}
		
		nClothID = compe.mCloths[4];
		nClothVal = compe.mClothVal[4];
		
		for (int i = 0; i < nClothID.Length; i++)
		{
			if (avtData.nCoat_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}
		
		nClothID = compe.mCloths[2];
		nClothVal = compe.mClothVal[2];
		
		for (int i = 0; i < nClothID.Length; i++)
		{
			if (avtData.nUpDress_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}
		
		nClothID = compe.mCloths[3];
		nClothVal = compe.mClothVal[3];
		
		for (int i = 0; i < nClothID.Length; i++)
		{
			if (avtData.nDownDress_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}
		
		nClothID = compe.mCloths[7];
		nClothVal = compe.mClothVal[7];
		
		for (int i = 0; i < nClothID.Length; i++)
		{
			if (avtData.nOnePieceDress_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}
		
		nClothID = compe.mCloths[5];
		nClothVal = compe.mClothVal[5];
		
		for (int i = 0; i < nClothID.Length; i++)
		{
			if (avtData.nStocking_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}
		
		nClothID = compe.mCloths[6];
		nClothVal = compe.mClothVal[6];
		
		for (int i = 0; i < nClothID.Length; i++)
		{
			if (avtData.nShoes_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}
		
		nClothID = compe.mCloths[8];
		nClothVal = compe.mClothVal[8];
		
		for (int i = 0; i < nClothID.Length; i++)
		{

			if (avtData.nDeck_Head_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}
		
		nClothID = compe.mCloths[9];
		nClothVal = compe.mClothVal[9];
		
		for (int i = 0; i < nClothID.Length; i++)
		{
			if (avtData.nDeck_Ear_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}
		
		nClothID = compe.mCloths[10];
		nClothVal = compe.mClothVal[10];
		
		for (int i = 0; i < nClothID.Length; i++)
		{
			if (avtData.nDeck_Neck_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}
		
		nClothID = compe.mCloths[11];
		nClothVal = compe.mClothVal[11];
		
		for (int i = 0; i < nClothID.Length; i++)
		{
			if (avtData.nDeck_Hand_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}
		
		nClothID = compe.mCloths[12];
		nClothVal = compe.mClothVal[12];
		
		for (int i = 0; i < nClothID.Length; i++)
		{

			if (avtData.nDeck_Middle_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}
		
		nClothID = compe.mCloths[13];
		nClothVal = compe.mClothVal[13];
		
		for (int i = 0; i < nClothID.Length; i++)
		{

			if (avtData.nDeck_Leg_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}
		
		nClothID = compe.mCloths[14];
		nClothVal = compe.mClothVal[14];
		
		for (int i = 0; i < nClothID.Length; i++)
		{
			if (avtData.nDeck_Other_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}
		
		nClothID = compe.mCloths[15];
		nClothVal = compe.mClothVal[15];
		
		for (int i = 0; i < nClothID.Length; i++)
		{
			if (avtData.nDeck_Bag_ID == nClothID[i])
			{
				nScore += (int)nClothVal[i];
				break;	
			}
		}

		DebugLogManager.Log(string.Format("score {0}",nScore));
		
		return nScore;
	}
	
}
