/*
 * Shows one daily activity task row and handles its buttons. SetData builds the task name from the
 * option's type and target count, shows progress from EnlivenHelper's status array, and sets
 * whether the go-to and lock buttons respond. SelectOne closes the activity panel and opens the
 * screen where the task can be done, and LockTip shows the unlock requirement. Both read the
 * option kept by the last SetData, and m_UnlockLimit must have an entry at each indx this row can
 * get.
 */
using UnityEngine;
using System.Collections.Generic;

public class Active_Element : MonoBehaviour {

	public GameObject m_Label_Name;
	public GameObject m_Label_Progress;
	public GameObject m_Label_Prize;
	public GameObject m_Label_GoTo;
	public GameObject m_Button_GoTo;
	public GameObject m_Button_Lock;
	/// <summary>
	/// Indexed by the option's indx: each entry is a mission ID that must be reached before the
	/// go-to button accepts clicks, and LockTip also shows it.
	/// </summary>
	public List<int> m_UnlockLimit = new List<int>();
	private EnliveOptions m_Data = new EnliveOptions();

	void SetData (EnliveOptions data) {

		m_Data = data;
		string strText = string.Empty;
		// Every handled type builds the text as prefix, target count and suffix; for a target of 5
		// the name reads prefix + "5" + suffix.
		switch((EEnlivenCensusIndx)m_Data.indx) {
		case EEnlivenCensusIndx.EENLIVENCENSUS_MAPMISSION_FINISH:
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50000);
			strText += string.Format("{0}", m_Data.num);
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50001);
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_CLOTHMAKE:
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50002);
			strText += string.Format("{0}", m_Data.num);
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50003);
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_CHALLEAGELADIES:
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50004);
			strText += string.Format("{0}", m_Data.num);
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50005);
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_BUSINESSSTREETEXPLOR:
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50006);
			strText += string.Format("{0}", m_Data.num);
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50007);
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_CLOTHSALENUM:
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50008);
			strText += string.Format("{0}", m_Data.num);
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50009);
			break;
		// These two types use fixed text rather than language-table entries.
		case EEnlivenCensusIndx.EENLIVENCENSUS_DSALEMISSION_FINISH:
			strText += "完成普通订单";
			strText += string.Format("{0}", m_Data.num);
			strText += "次";
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_ORDERMISSION_FINISH:
			strText += "完成高级订单";
			strText += string.Format("{0}", m_Data.num);
			strText += "次";
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_SHARE:
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50014);
			strText += string.Format("{0}", m_Data.num);
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50015);
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_MAGICROOM_HAEXE:
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50016);
			strText += string.Format("{0}", m_Data.num);
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50017);
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_HEARTARENA_FINISH:
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50018);
			strText += string.Format("{0}", m_Data.num);
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50019);
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_DAILYEXCHANGE_FINISH:
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50020);
			strText += string.Format("{0}", m_Data.num);
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50021);
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_MAPMISSION_SEVA:
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50022);
			strText += string.Format("{0}", m_Data.num);
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50023);
			break;
		// An unhandled type returns before any label or button is touched, so the row keeps
		// whatever the previous SetData showed.
		default:
			return;
		}
		m_Label_Name.GetComponent<UILabel> ().text = strText;
		
		m_Label_Progress.GetComponent<UILabel> ().text = Singleton<LanguageHelper>.InStance ().FindLanguage (50024);
		// Progress reads current/target, for example 2/5, with the current count taken from
		// mEnliveStatus at the option's indx.
		m_Label_Progress.GetComponent<UILabel> ().text += string.Format ("{0}/{1}", Singleton<EnlivenHelper>.InStance().mEnliveStatus[m_Data.indx], m_Data.num);
		
		m_Label_Prize.GetComponent<UILabel> ().text = Singleton<LanguageHelper>.InStance ().FindLanguage (50025);
		m_Label_Prize.GetComponent<UILabel> ().text += string.Format("{0}", m_Data.enli);

		// While the task is unfinished, go-to and lock both take clicks. Go-to is then turned off
		// again if the mission point from the unlock limit is above the player's highest reached
		// point. A finished task turns off both.
		if (Singleton<EnlivenHelper>.InStance ().mEnliveStatus [m_Data.indx] < m_Data.num) {
			m_Button_GoTo.GetComponent<BoxCollider>().enabled = true;
			m_Label_GoTo.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50026);

			m_Button_Lock.GetComponent<BoxCollider>().enabled = true;
			// MissionID_To_MissionPointID maps the configured mission ID to a point comparable
			// with nMaxActivePoint; an unlock limit whose point is 7 passes once nMaxActivePoint
			// is 7 or more.
			int point = GameData.MissionID_To_MissionPointID(m_UnlockLimit[m_Data.indx]);
			if(point <= (int)Singleton<PlayerHelper>.InStance().nMaxActivePoint) {
				m_Button_GoTo.GetComponent<BoxCollider>().enabled = true;
			} else {
				m_Button_GoTo.GetComponent<BoxCollider>().enabled = false;
			}
		} else {
			m_Button_GoTo.GetComponent<BoxCollider>().enabled = false;
			m_Label_GoTo.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50027);

			m_Button_Lock.GetComponent<BoxCollider>().enabled = false;
		}
		// Turning the button off and on runs its components' OnDisable and OnEnable after the
		// collider changes above.
		m_Button_GoTo.SetActive (false);
		m_Button_GoTo.SetActive (true);
	}

	void SelectOne() {

		// The activity panel is hidden and deleted before any routing, so types with an empty case
		// below only close it.
		Base.GetInit().GetWindow("Panel-HuoDong").SetActive(false);		Base.GetInit().DeleteWindow("Panel-HuoDong");
		// Each routed case hides the world map, asks Base to delete the current level, activates
		// the target panel and sends it Reset, in that order.
		switch((EEnlivenCensusIndx)m_Data.indx) {
		case EEnlivenCensusIndx.EENLIVENCENSUS_MAPMISSION_FINISH:
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_CLOTHMAKE:
			// Cloth-making opens the depot and sends SetSource 2 before Reset, so the depot
			// receives its source first.
			Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);			Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);			Base.GetInit().GetWindow("Panel-DepotWindow").SetActive(true);			Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("SetSource", 2, SendMessageOptions.DontRequireReceiver);			Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("Reset", AttireTle.EAvtPart.AVTMAX, SendMessageOptions.DontRequireReceiver);
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_CHALLEAGELADIES:
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_BUSINESSSTREETEXPLOR:
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_CLOTHSALENUM:

			// Sale count, normal orders and senior orders all open the shop panel and its scene
			// together and reset both.
			Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);			Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);			Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);			Base.GetInit().GetWindow("Panel-AinShop").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

			Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
			Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_DSALEMISSION_FINISH:
			Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);			Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);			Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);			Base.GetInit().GetWindow("Panel-AinShop").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
				Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_ORDERMISSION_FINISH:
			Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);			Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);			Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);			Base.GetInit().GetWindow("Panel-AinShop").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
				Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_SHARE:
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_MAGICROOM_HAEXE:

			// This type opens the gaming window in its Gaming_Gold mode.
			Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);			Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);			Base.GetInit().GetWindow("Panel-GamingWindow").SetActive(true);			Base.GetInit().GetWindow("Panel-GamingWindow").SendMessage("Reset", EUI_Type.Gaming_Gold, SendMessageOptions.DontRequireReceiver);

			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_HEARTARENA_FINISH:
				// The arena type opens two panels, the entry and its prize tip, and resets each
				// after activating it.
				Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);				Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
				Base.GetInit().GetWindow("Panel-1v1-Entry").SetActive(true);				Base.GetInit().GetWindow("Panel-1v1-Entry").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
				Base.GetInit().GetWindow("Panel-PrizeTip-1v1").SetActive(true);				Base.GetInit().GetWindow("Panel-PrizeTip-1v1").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_DAILYEXCHANGE_FINISH:
			break;
		case EEnlivenCensusIndx.EENLIVENCENSUS_MAPMISSION_SEVA:
			break;
		// Unknown types still leave the activity panel closed, since the close happens before the
		// switch.
		default:
			return;
		}
	}

	void LockTip() {

		// Hiding then showing the tip window restarts it even if it is already open, before Reset
		// hands it the text.
		Base.GetInit ().GetWindow ("Panel-AchieveTipWindow").SetActive (false);
		Base.GetInit ().GetWindow ("Panel-AchieveTipWindow").SetActive (true);
		string strText = string.Empty;
		strText += Singleton<LanguageHelper>.InStance ().FindLanguage (50028);
		// The tip is prefix, the raw unlock mission ID from m_UnlockLimit, then suffix, unlike
		// SetData, which converts it to a point first.
		strText += string.Format("{0}", m_UnlockLimit[m_Data.indx]);
		strText += Singleton<LanguageHelper>.InStance ().FindLanguage (50029);
		Base.GetInit ().GetWindow ("Panel-AchieveTipWindow").SendMessage ("Reset", strText, SendMessageOptions.DontRequireReceiver);
	}
}
