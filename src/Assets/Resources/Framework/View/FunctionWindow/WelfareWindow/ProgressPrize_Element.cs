/*
 * Draws one bank tier (S, SS or SSS, chosen by m_eType) from CoilBankHelper state. That state is
 * mission count, prize level, claim flag, and the level-table entries for the current and next
 * level, each array indexed by the tier's integer value. OnEnable rebuilds the element from
 * scratch. LevelUp and Confirm call it again after a successful reply to redraw. Claiming puts the
 * money and gem rewards in m_PrizeCache, redraws, plays the tier's pig animation, and shows the
 * rewards 1.5 seconds later. Text colour uses bracketed hex tags closed by [-].
 */
using UnityEngine;
using System.Collections.Generic;

public class ProgressPrize_Element : MonoBehaviour {
	public GameObject m_Label_Info;
	public GameObject m_Label_Progress;
	public GameObject m_Button_GetPrize;
	public UILabel m_Label_GetPrize;

	public GameObject m_Icon_Pig_0;
	public GameObject m_Icon_Pig_1;
	public GameObject m_Icon_Pig_2;

	public GameObject m_Gold_Obj;

	public GameObject m_Button_LvUp;
	public GameObject m_Label_Gold;
	public GameObject m_Label_Gem;

	public CoilBankHelper.ECoilBankLv m_eType = CoilBankHelper.ECoilBankLv.ECOILBANKLV_S;

	/// <summary>
	/// Filled by Confirm and emptied by ShowPrizeDelay once the delayed popups have been shown.
	/// </summary>
	List<ItemDesc> m_PrizeCache = new List<ItemDesc>();
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Runs right after OnEnable has disabled every animator, then turns on only this tier's pig
	/// and animator and shows the gold object.
	/// </summary>
	void ShowAnimation()
	{
		m_Icon_Pig_0.SetActive(false);
		m_Icon_Pig_1.SetActive(false);
		m_Icon_Pig_2.SetActive(false);
		
		switch(m_eType)
		{
		case CoilBankHelper.ECoilBankLv.ECOILBANKLV_S:
			m_Icon_Pig_0.SetActive(true);
			m_Icon_Pig_0.GetComponent<Animator>().enabled = true;
			break;
		case CoilBankHelper.ECoilBankLv.ECOILBANKLV_SS:
			m_Icon_Pig_1.SetActive(true);
			m_Icon_Pig_1.GetComponent<Animator>().enabled = true;
			break;
		case CoilBankHelper.ECoilBankLv.ECOILBANKLV_SSS:
			m_Icon_Pig_2.SetActive(true);
			m_Icon_Pig_2.GetComponent<Animator>().enabled = true;
			break;
		default:
			break;
		}
		
		m_Gold_Obj.SetActive(true);
	}

	void OnEnable()
	{
		string strBrown = "[9B6539]";
		string strRed = "[F88325]";
		string ssstrGreen = "[6FAC42]";
		string strEnd = "[-]";

		m_Icon_Pig_0.SetActive(false);
		m_Icon_Pig_1.SetActive(false);
		m_Icon_Pig_2.SetActive(false);
		
		m_Gold_Obj.SetActive(false);

		// Animators start disabled, so a redraw shows an idle pig until ShowAnimation turns one
		// on.
		m_Icon_Pig_0.GetComponent<Animator>().enabled = false;
		m_Icon_Pig_1.GetComponent<Animator>().enabled = false;
		m_Icon_Pig_2.GetComponent<Animator>().enabled = false;

		m_Button_LvUp.SetActive(false);
		m_Label_Gold.SetActive(false);
		m_Label_Gem.SetActive(false);
		
		
		m_Label_Progress.GetComponent<UILabel>().text = string.Empty;
		
		string strName = string.Empty;
		switch(m_eType)
		{
		case CoilBankHelper.ECoilBankLv.ECOILBANKLV_S:
			m_Icon_Pig_0.SetActive(true);
			strName = "S";
			break;
		case CoilBankHelper.ECoilBankLv.ECOILBANKLV_SS:
			m_Icon_Pig_1.SetActive(true);
			strName = "SS";
			break;
		case CoilBankHelper.ECoilBankLv.ECOILBANKLV_SSS:
			m_Icon_Pig_2.SetActive(true);
			strName = "SSS";
			break;
		default:
			break;
		}
		
		int nMissionStatus = CoilBankHelper.InStance().mMissionStatus[(int)m_eType];
		int nLv = CoilBankHelper.InStance().mPrizeLv[(int)m_eType];
		CoilBankHelper.CoilBankCtx ctx = CoilBankHelper.InStance().FindCoilBankCtx(m_eType, nLv);
		// A missing next-level entry means the tier is at its top level, and progress is shown as
		// count/0.
		CoilBankHelper.CoilBankCtx ctxNext = CoilBankHelper.InStance().FindCoilBankCtx(m_eType, nLv+1);

		if(null == ctxNext)
		{
			string strTitle = string.Empty;
			strTitle += strRed;
			strTitle += "已满级";
			strTitle += strEnd;
			
			m_Label_Info.GetComponent<UILabel>().text = strTitle;

			strTitle = string.Empty;
			strTitle += "当前";
			strTitle+= "(";
			strTitle+=string.Format("{0}/{1}", nMissionStatus, 0);
			strTitle+=")";

			m_Label_Progress.GetComponent<UILabel>().text = strTitle;
		}
		else
		{
			string strTitle = string.Empty;
			// The threshold is maxv+1. With maxv 9, a count of 10 or more shows the level-up
			// button with its cost. A count of 7 shows the unlock text and "(7/10)" progress.
			if(nMissionStatus >= ctx.maxv+1)
			{
				strTitle+= strRed;
				strTitle+= strName;
				strTitle += strEnd;
				strTitle += strBrown;
				strTitle += "过关数达到";
				strTitle += strEnd;
				strTitle += ssstrGreen;
				strTitle+= string.Format("{0}", ctx.maxv+1);
				strTitle += strEnd;
				strTitle += strBrown;
				strTitle += "可升级";
				strTitle += strEnd;
				
				m_Label_Info.GetComponent<UILabel>().text = strTitle;

				m_Button_LvUp.SetActive(true);
				// lvtp 1 shows the cost on the gold label and 2 on the gem label; any other value
				// shows the button with no cost label.
				if(ctx.lvtp == 1)
				{
					m_Label_Gold.SetActive(true);
					m_Label_Gold.GetComponent<UILabel>().text = string.Format("{0}", ctx.lvnum);
					m_Label_Gold.GetComponent<UILabel>().text += "升级";
				}
				else if(ctx.lvtp == 2)
				{
					m_Label_Gem.SetActive(true);
					m_Label_Gem.GetComponent<UILabel>().text = string.Format("{0}", ctx.lvnum);
					m_Label_Gem.GetComponent<UILabel>().text += "升级";
				}
			}
			else
			{
				strTitle += strRed;
				strTitle += strName;
				strTitle += strEnd;
				strTitle += strBrown;
				strTitle += "过关数达到";
				strTitle += strEnd;
				strTitle += strBrown;
				strTitle += string.Format("{0}", ctx.maxv+1);
				strTitle += strEnd;
				strTitle += strBrown;
				strTitle += "可解锁";
				strTitle += strEnd;
				
				m_Label_Info.GetComponent<UILabel>().text = strTitle;

				strTitle = string.Empty;
				strTitle += "当前";
				strTitle+= "(";
				strTitle+=string.Format("{0}/{1}", nMissionStatus, ctx.maxv+1);
				strTitle+=")";

				m_Label_Progress.GetComponent<UILabel>().text = strTitle;
			}
		}
		
		int nGetPrizeflag = CoilBankHelper.InStance().mGetPrizeFlag[(int)m_eType];
		// A claim flag of 1 turns off the button's collider, so it can no longer be clicked.
		if(nGetPrizeflag == 1)
		{
			m_Label_GetPrize.text = "已领取";
			m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			m_Label_GetPrize.text = "领取";
			m_Button_GetPrize.GetComponent<BoxCollider>().enabled = true;
		}

		// Switching the button off and on again runs its OnDisable and OnEnable handlers once
		// more.
		m_Button_GetPrize.SetActive(false);
		m_Button_GetPrize.SetActive(true);
	}
	
	void GetPrize()
	{
		Confirm();
	}

	void LevelUp()
	{
		CoilBankHelper.InStance().OnAskCoilBankLvUp(m_eType, (resp)=>
		                                            {
			int result = (int)resp["result"];
			if(result == 2)
			{
				// Only result 2 redraws; any other level-up result is ignored without a notice.
				OnEnable();
			}
		});
	}
	
	void Confirm()
	{
		CoilBankHelper.InStance().OnAskCoilBankPrize(m_eType, (resp)=>
		                                            {
			int result = (int)resp["result"];
			if(result == 2)
			{
				int nMoney = (int)resp["pmoney"];
				int nGems = (int)resp["pgems"];
				
				// The cache is cleared before refilling, and zero amounts are skipped, so a claim
				// with no money and no gems shows no popups.
				m_PrizeCache.Clear();
				
				if(nMoney > 0)
				{
					ItemDesc desc = new ItemDesc();
					desc.type = (int)EGameItemType.EITEM_TYPE_MONEY;
					desc.FillParam(nMoney, 0);
					m_PrizeCache.Add(desc);
				}
				if(nGems > 0)
				{
					ItemDesc desc = new ItemDesc();
					desc.type = (int)EGameItemType.EITEM_TYPE_GEM;
					desc.FillParam(nGems, 0);
					m_PrizeCache.Add(desc);
				}

				// The redraw must run before ShowAnimation, because OnEnable disables every
				// animator and would stop the animation just started.
				OnEnable();

				ShowAnimation();
				
				// ShowPrizeDelay reads the cache 1.5 seconds later; a second successful claim in
				// that gap clears and refills it first.
				Invoke("ShowPrizeDelay", 1.5f);
			}
			else
			{
				GameData.ShowNotice(result);
			}
		});
	}
	
	void Cancel()
	{

	}

	void ShowPrizeDelay()
	{
		for(int i=0; i<m_PrizeCache.Count; i++)
		{
			GameData.ShowItemGet(m_PrizeCache[i]);
		}
		
		m_PrizeCache.Clear();
	}
}
