/*
 * Runs the charge tab of the event. On enable it shows the paid amount, a progress bar toward a
 * fixed target and a row of reward-tier elements built from mValenPayGift. ToCharge closes every
 * event window and opens the mall.
 */
using UnityEngine;
using System.Collections.Generic;

public class SweetDay_Charge : MonoBehaviour {

	public GameObject m_Label_Cash;
	public GameObject m_Progress_FG;
	public GameObject m_Label_Progress;

	public GameObject m_Label_ToCharge;

	public List<GameObject>	m_ElementList = new List<GameObject>();

	void Start () {

		m_Label_ToCharge.GetComponent<UILabel>().text = LanguageHelper.InStance ().FindLanguage (50263);
	}
	
	void Update () {
	
	}

	/// <summary>
	/// The event windows are deleted and the world map hidden before the mall is opened, reset to
	/// its commend page and sent PayEvent.
	/// </summary>
	void ToCharge() {
		Base.GetInit ().DeleteWindow ("Panel-SweetDay-BG-Window");
		Base.GetInit ().DeleteWindow ("Panel-SweetDay-Suit");
		Base.GetInit ().DeleteWindow ("Panel-SweetDay-Charge");
		Base.GetInit().GetWindow ("Panel-WorldMapWindow").SetActive (false);
		Base.GetInit ().SendMessage ("DeleteLevel", SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().GetWindow ("Panel-MallWindow").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-MallWindow").SendMessage ("Reset", EUI_Type.Mall_Commend, SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().GetWindow ("Panel-MallWindow").SendMessage ("PayEvent", SendMessageOptions.DontRequireReceiver);
	}

	void OnEnable(){

		// The stored amount is 100 times the displayed one, so 50000 stored matches the 500 shown
		// as the target.
		m_Label_Cash.GetComponent<UILabel> ().text = string.Format ("{0}", ValentineHelper.InStance ().mValentinePayRMB / 100);
		RefreshUI ();
		RefreshElement ();
	}

	void RefreshUI () {
		// Example: 12500 stored gives 0.25, so the bar is 125 of 500 units wide; amounts above
		// 50000 are clamped to a full bar.
		float num = (float)(ValentineHelper.InStance ().mValentinePayRMB) / 50000.0f;
		num = Mathf.Clamp(num, 0f, 1f);

		// Below 0.001 (under 50 stored) the width would truncate to 0, so the bar is hidden
		// instead.
		if (num < 0.001f) {
			m_Progress_FG.SetActive(false);
		}
		else {
			m_Progress_FG.SetActive(true);
			m_Progress_FG.GetComponent<UISprite>().width = (int)(num * 500f);
		}

		m_Label_Progress.GetComponent<UILabel> ().text = string.Format ("{0}/{1}", ValentineHelper.InStance().mValentinePayRMB/100, 500);
	}

	void RefreshElement() {
		List<ValentinePayGift> list = new List<ValentinePayGift>();
		// Tiers are taken in the order Keys enumerates them, and the n-th tier goes to the n-th
		// element.
		List<int> keyList = new List<int> (ValentineHelper.InStance().mValenPayGift.Keys);
		for (int k = 0; k < keyList.Count; k++) {
			list.Add(ValentineHelper.InStance().mValenPayGift[keyList[k]]);
		}

		// Elements beyond the number of tiers are hidden, and tiers beyond the number of elements
		// are not shown.
		for (int j = 0; j < m_ElementList.Count; j++) {
			if(j >= list.Count){
				m_ElementList[j].SetActive(false);
			}else{
				m_ElementList[j].SetActive(true);
				m_ElementList[j].SendMessage("SetData", list[j], SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
