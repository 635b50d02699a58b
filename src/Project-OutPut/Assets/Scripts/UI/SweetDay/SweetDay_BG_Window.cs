using UnityEngine;
using System;
using Newtonsoft.Json.Linq;

/// <summary>
/// Shows the frame of the event window: a title, a countdown to the activity end refreshed every
/// frame, and two tabs that switch between the Suit and Charge panels. On each enable it requests
/// the event state from the server and reads the activity record. A result of 2 makes the Suit
/// panel refresh. The selected tab button is stretched to 1.1 on its y axis.
/// </summary>
public class SweetDay_BG_Window : MonoBehaviour {

	public GameObject m_Label_Title;
	public GameObject m_Label_CountDown;
	public GameObject m_Label_Suit;
	public GameObject m_Label_Charge;

	public GameObject m_Button_Suit;
	public GameObject m_Button_Charge;

	/// <summary>
	/// 1 means the Suit tab and 2 the Charge tab; SetTypeButton changes the scales only for these
	/// two values.
	/// </summary>
	private int m_nUI_Type = 1;
	private ActivityCtx m_Data = new ActivityCtx();


	void Start () {

		m_Label_Title.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50255);
		m_Label_Suit.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50256);
		m_Label_Charge.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50257);
	}

	void Update () {
		ShowCountDown();
	}

	void ShowCountDown() {

		string cdTime = string.Empty;

		// If no activity was found the label is cleared. After the end time has passed, the
		// TimeSpan parts turn negative.
		if (m_Data != null) {
			TimeSpan ts = m_Data.end.Subtract (DateTime.Now);
			// Localized fragments are interleaved with the parts, so a remaining 1 day 2 h 3 min 4
			// s yields text, 1, text, 2, text, 3, text, 4, text.
			cdTime += LanguageHelper.InStance().FindLanguage(50258);
			cdTime += String.Format("{0}", ts.Days);
			cdTime += LanguageHelper.InStance().FindLanguage(50259);
			cdTime += String.Format("{0}", ts.Hours);
			cdTime += LanguageHelper.InStance().FindLanguage(50260);
			cdTime += String.Format("{0}", ts.Minutes);
			cdTime += LanguageHelper.InStance().FindLanguage(50261);
			cdTime += String.Format("{0}", ts.Seconds);
			cdTime += LanguageHelper.InStance().FindLanguage(50262);
		}

		m_Label_CountDown.GetComponent<UILabel>().text = cdTime;
	}

	void OnEnable(){

		ValentineHelper.InStance().OnAskValentineInit((JObject resp) => {
			
			// The response's result field is parsed as an integer, and only 2 triggers the
			// refresh.
			int nRes = int.Parse (resp["result"].ToString ());
            if (nRes == 2)
            {
				Base.GetInit().GetWindow("Panel-SweetDay-Suit").SendMessage("RefreshElement", true, SendMessageOptions.DontRequireReceiver);
            }
		});

		// Replaced on every enable, so the countdown follows the activity looked up most recently.
		m_Data = ActivitiesHelper.InStance ().FindActivity (EAcitivityType.EActivity_Valentine);

		// Each enable resets the button scales to the Suit tab but does not itself activate or
		// hide either panel.
		m_nUI_Type = 1;
		SetTypeButton ();
	}

	void To_Suit() {
		Base.GetInit().GetWindow("Panel-SweetDay-Suit").SetActive (true);
		Base.GetInit().GetWindow("Panel-SweetDay-Charge").SetActive (false);
		m_nUI_Type = 1;
		SetTypeButton ();
	}

	void To_Charge() {
		Base.GetInit().GetWindow("Panel-SweetDay-Suit").SetActive (false);
		Base.GetInit().GetWindow("Panel-SweetDay-Charge").SetActive (true);
		m_nUI_Type = 2;
		SetTypeButton ();
	}

	void SetTypeButton() {
		if (m_nUI_Type == 1) {
			m_Button_Suit.transform.localScale = new Vector3(1f,1.1f,1f);
			m_Button_Charge.transform.localScale = new Vector3(1f,1f,1f);
		}
		else if(m_nUI_Type == 2) {
			m_Button_Suit.transform.localScale = new Vector3(1f,1f,1f);
			m_Button_Charge.transform.localScale = new Vector3(1f,1.1f,1f);
		}
	}

	/// <summary>
	/// Closing hides this frame, then deletes it along with both of its tab panels.
	/// </summary>
	void Close() {
		Base.GetInit().GetWindow("Panel-SweetDay-BG-Window").SetActive (false);
		Base.GetInit().DeleteWindow("Panel-SweetDay-BG-Window");
		Base.GetInit().DeleteWindow("Panel-SweetDay-Suit");
		Base.GetInit().DeleteWindow("Panel-SweetDay-Charge");
	}
}
