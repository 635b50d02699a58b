/*
 * Shows the player's own invite code and redeems a code the player types in. OnEnable asks the
 * server for the player's code and caches it in m_strAinCode with m_bGetData, so later enables
 * redraw the label from the cache without a new request. GetPrize posts the typed code and, on
 * success, adds the returned gems to the local gem count and shows the gain. shareEvent builds its
 * share caption around whatever code is cached at that moment.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
public class InviteCodeWindow : MonoBehaviour {
	public GameObject m_Label_Info;
	public GameObject m_Label_AinCode;
	public GameObject m_Label_Code_Entry;
	/// <summary>
	/// Set only when the fetch succeeds, so a failed or unanswered request is tried again the next
	/// time the window is enabled.
	/// </summary>
	bool m_bGetData = false;
	string m_strAinCode = string.Empty;

	public GameObject m_Label_GetPrize;
	public GameObject m_Label_Entry_Tip;
	// Use this for initialization
	void Start () {
		m_Label_Info.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50108);
		m_Label_GetPrize.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50109);
		m_Label_Entry_Tip.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50110);
	}

	void shareEvent(object obj)
	{
		string shareCaption = string.Empty;
		shareCaption += LanguageHelper.InStance().FindLanguage(50112);
		// The caption is text 50112, then the cached code, then text 50113; before a successful
		// fetch the code part is an empty string.
		shareCaption += string.Format("{0}", m_strAinCode);
		shareCaption += LanguageHelper.InStance().FindLanguage(50113);
		ShareManager.GetInit().Share(LanguageHelper.InStance().FindLanguage(50111), shareCaption, false, "http://www.sharegame.example");
	}
	void OnEnable()
	{
		if(!m_bGetData)
		{
			CSAskInviteCode ask = new CSAskInviteCode ();
			ask.uid = PlayerHelper.InStance().mUID;
			UnityHttpHelper.InStance ().Post (ask, 10000, (resp)=>
			                                          {
				int result = (int)resp["result"];
				Debug.Log("request ain code"+result);
				if(result == (int)EHttpResult.FORESTALL_SUC)
				{
					m_bGetData = true;
					m_strAinCode = (string)resp["code"];
					m_Label_AinCode.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50114);
					m_Label_AinCode.GetComponent<UILabel>().text += string.Format("{0}", m_strAinCode);
				}
				else
				{
					GameData.ShowNotice(result);
				}
			});
		
		
		}
		else
		{
			m_Label_AinCode.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50114);
			m_Label_AinCode.GetComponent<UILabel>().text += string.Format("{0}", m_strAinCode);
		}
	}

	void GetPrize()
	{
		string strCode = m_Label_Code_Entry.GetComponent<UILabel>().text;
		// An empty entry shows a tip window and returns before any request is sent.
		if(strCode.Length == 0)
		{
			Base.GetInit().GetWindow("Panel-NewbieTipWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-NewbieTipWindow").SendMessage("Reset", LanguageHelper.InStance().FindLanguage(50115), SendMessageOptions.DontRequireReceiver);
			return;
		}

		CSAskUseInviteCode ask = new CSAskUseInviteCode ();
		ask.uid = PlayerHelper.InStance().mUID;
		ask.code = strCode;
		UnityHttpHelper.InStance ().Post (ask, 10000, (resp)=>
		                                  {
			int result = (int)resp["result"];
			Debug.Log("use code "+result);
			if(result == (int)EHttpResult.FORESTALL_SUC)
			{
				int goods = (int)resp["gems"];
				// The returned gem count is added to the local total here, not taken as a new
				// total.
				PlayerHelper.InStance().SetGem(PlayerHelper.InStance().GetGem() + goods);
				ItemDesc desc = new ItemDesc();
				desc.type = (int)EGameItemType.EITEM_TYPE_GEM;
				desc.FillParam(goods, 0);
				GameData.ShowItemGet(desc);
			}
			else if(result == (int)EHttpResult.AIN_CODE_NOT)
			{
				Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", LanguageHelper.InStance().FindLanguage(50116), SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				GameData.ShowNotice(result);
			}
		});
	}
}
