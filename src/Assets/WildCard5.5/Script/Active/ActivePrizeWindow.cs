/*
 * Shows one activity-point prize tier and lets the player claim it. Reset arrives with a tier ID
 * and looks the tier up in EnlivenHelper. It writes the tier's point threshold into the tip, fills
 * the prize slots, and enables the claim button only when the player has enough points and the
 * tier's claimed bit is clear. GetPrize sends the claim for the tier kept by Reset and, on
 * success, shows the items and deletes the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class ActivePrizeWindow : MonoBehaviour {

	public GameObject m_Label_Title;
	public GameObject m_Label_Tip_0;
	public GameObject m_Label_GetPrize;
	public GameObject m_Button_GetPrize;
	private UIButton GetPrizeBtn;
	public List<GameObject> m_ElementList = new List<GameObject>();

	private EnlivePrize m_Data = new EnlivePrize ();
	// Use this for initialization
	void Start () {
		m_Label_Title.GetComponent<UILabel> ().text = Singleton<LanguageHelper>.InStance ().FindLanguage (50034); 
	}

	void Reset(int nID) {

		// If no tier has this ID, m_Data keeps the tier from the previous Reset, or the empty
		// default on first use.
		for(int i = 0; i < Singleton<EnlivenHelper>.InStance().mEnlivenPrizes.Count; i ++) {
			if(nID == Singleton<EnlivenHelper>.InStance().mEnlivenPrizes[i].id) {
				m_Data = Singleton<EnlivenHelper>.InStance().mEnlivenPrizes[i];
				break;
			}
		}

		m_Label_Tip_0.GetComponent<UILabel> ().text = Singleton<LanguageHelper>.InStance ().FindLanguage (50035); 
		m_Label_Tip_0.GetComponent<UILabel> ().text += string.Format("{0}", m_Data.point);
		m_Label_Tip_0.GetComponent<UILabel> ().text += Singleton<LanguageHelper>.InStance ().FindLanguage (50036);

		for(int i = 0; i < m_ElementList.Count; i ++) {
			if(i >= m_Data.prizes.Count) {
				m_ElementList[i].SetActive(false);
			} else {
				m_ElementList[i].SetActive(true);
				m_ElementList[i].SendMessage("SetData", m_Data.prizes[i], SendMessageOptions.DontRequireReceiver);
			}
		}

		if (GetPrizeBtn == null) {
			GetPrizeBtn = m_Button_GetPrize.GetComponent<UIButton>();
		}
		GetPrizeBtn.isEnabled = false;
		GetPrizeBtn.collider.enabled = false;
		if (Singleton<EnlivenHelper> .InStance().mEnlivenValue >= m_Data.point) {
			// Each tier's claimed state is the bit of mPrizeFlag at position id. For id 3 the mask
			// is 8, so a flag of 10 (binary 1010) gives 8 and the tier counts as claimed.
			int nPrizeFlag = Singleton<EnlivenHelper>.InStance ().mPrizeFlag & (int)Mathf.Pow(2.0f, m_Data.id);
			if(0 == nPrizeFlag) {
				GetPrizeBtn.isEnabled = true;
				GetPrizeBtn.collider.enabled = true;
				m_Label_GetPrize.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50037);
			} else {
				m_Label_GetPrize.GetComponent<UILabel> ().text = Singleton<LanguageHelper>.InStance ().FindLanguage (50038); 
			}
		} else {
			m_Label_GetPrize.GetComponent<UILabel> ().text = Singleton<LanguageHelper>.InStance ().FindLanguage (50039);
		}

		CancelInvoke ();
	}

	void GetPrize() {
		// The panel is hidden before the request; on a result other than 2 it stays hidden, not
		// deleted, while the notice is shown.
		Base.GetInit ().GetWindow ("Panel-ActivePrizeWindow").SetActive (false);
		Singleton<EnlivenHelper>.InStance ().OnAskEnlivenPrize (m_Data.id, delegate(JObject resp) {
			int nResult = (int)resp["result"];
			if(2 == nResult) {
				JArray ja = JArray.Parse (resp ["prizes"].ToString ());
				for (int i = 0; i < ja.Count; ++i) {
					ItemDesc t_desc = new ItemDesc ();
					t_desc.type = (int)ja [i] ["type"];
					t_desc.param = (int)ja [i] ["param"];
					GameData.ShowItemGet(t_desc);
				}
				Base.GetInit().DeleteWindow("Panel-ActivePrizeWindow");
			} else {
				GameData.ShowNotice(nResult);
			}
		});
	}

	void Close() {
		Base.GetInit ().DeleteWindow ("Panel-ActivePrizeWindow");
	}
}
