/*
 * Lets the player redress the girl in the last or best outfit saved for the current mission and
 * player. OnEnable enables each button's collider only when its PlayerPrefs entry, keyed by
 * mission point and player name, is non-empty. LastAvt and BestAvt parse that string, pass it
 * through CheckMemoryData, clear the girl's attire, reset her with the result and delete this
 * window. CheckMemoryData zeroes any clothing or accessory ID that the attire depot lacks or marks
 * inactive, appends the mission's mPrefix IDs, and copies eye, mouth and tattoo IDs unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class MemoryWindow : MonoBehaviour {
	public GameObject m_Label_LastAvt;
	public GameObject m_Label_BestAvt;
	public GameObject m_Button_LastAvt;
	public GameObject m_Button_BestAvt;

	// Use this for initialization
	void Start () {
		m_Label_LastAvt.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50149);
		m_Label_BestAvt.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50150);
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnEnable () {
		// The key is the prefix, then mPoint, then mName, with no separator; for example, mPoint
		// 12 and mName abc give LastAvt-Mission-12abc. A missing key reads as an empty string.
		string strLastAvt = PlayerPrefs.GetString ("LastAvt-Mission-" + PlayerHelper.InStance ().mPoint + PlayerHelper.InStance ().mName);
		if (strLastAvt.Length == 0) {
			m_Button_LastAvt.GetComponent<BoxCollider>().enabled = false;
		}
		else {
			m_Button_LastAvt.GetComponent<BoxCollider>().enabled = true;
		}

		string strBestAvt = PlayerPrefs.GetString ("BestAvt-Mission-" + PlayerHelper.InStance ().mPoint + PlayerHelper.InStance ().mName);
		if (strBestAvt.Length == 0) {
			m_Button_BestAvt.GetComponent<BoxCollider>().enabled = false;
		}
		else {
			m_Button_BestAvt.GetComponent<BoxCollider>().enabled = true;
		}
	}

	void LastAvt () {
		string strLastAvt = PlayerPrefs.GetString ("LastAvt-Mission-" + PlayerHelper.InStance ().mPoint + PlayerHelper.InStance ().mName);
		AvtData avt = GameData.String_To_AvtData (strLastAvt);
		AvtData girlAvt = CheckMemoryData (avt);
		// Existing attire is deleted before Reset, so items from the current outfit don't stay on
		// the girl.
		Base.GetInit ().m_Girl.GetComponent<ClothingManager> ().DeleteAttire (true);
		Base.GetInit ().m_Girl.SendMessage ("Reset", girlAvt, SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().m_Girl.SendMessage ("ShowGirl", SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().DeleteWindow ("Panel-MemoryWindow");
	}
	
	void BestAvt () {
		string strBestAvt = PlayerPrefs.GetString ("BestAvt-Mission-" + PlayerHelper.InStance ().mPoint + PlayerHelper.InStance ().mName);
		AvtData avt = GameData.String_To_AvtData (strBestAvt);
		AvtData girlAvt = CheckMemoryData (avt);
		Base.GetInit ().m_Girl.GetComponent<ClothingManager> ().DeleteAttire (true);
		Base.GetInit ().m_Girl.SendMessage ("Reset", girlAvt, SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().m_Girl.SendMessage ("ShowGirl", SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().DeleteWindow ("Panel-MemoryWindow");
	}

	/// <summary>
	/// The 15 slot IDs are listed in a fixed order, and the mission prefix IDs come after them,
	/// before ConvertToAvtDataFromArray builds the result.
	/// </summary>
	AvtData CheckMemoryData (AvtData inData) {
		AvtData avt = new AvtData();
		List<int> mDataList = new List<int>();
		mDataList.Add(inData.nHair_ID);
		mDataList.Add(inData.nOnePieceDress_ID);
		mDataList.Add(inData.nCoat_ID);
		mDataList.Add(inData.nUpDress_ID);
		mDataList.Add(inData.nDownDress_ID);
		mDataList.Add(inData.nStocking_ID);
		mDataList.Add(inData.nShoes_ID);
		
		mDataList.Add(inData.nDeck_Head_ID);
		mDataList.Add(inData.nDeck_Ear_ID);
		mDataList.Add(inData.nDeck_Neck_ID);
		mDataList.Add(inData.nDeck_Hand_ID);
		mDataList.Add(inData.nDeck_Middle_ID);
		mDataList.Add(inData.nDeck_Leg_ID);
		mDataList.Add(inData.nDeck_Other_ID);
		mDataList.Add(inData.nDeck_Bag_ID);

		// Any ID missing from the attire depot, or present with nActiveFlag 0, is replaced by 0.
		for(int i = 0; i < mDataList.Count; i++) {
			AttireInst temp = AttrireDepotHelper.InStance().FindAttireInstByID(mDataList[i]);
			if(temp != null) {
				if(temp.nActiveFlag == 0) {
					mDataList[i] = 0;
				}
			}
			else {
				mDataList[i] = 0;
			}
		}
		MissionHelper.MissionTle mission = MissionHelper.InStance().FindMissionTle(PlayerHelper.InStance().mPoint);
		// With no mission entry nothing is appended, and only the checked slot IDs are converted.
		if(mission == null) {
			
		}
		else {
			for(int i = 0; i < mission.mPrefix.Length; i++) {
				mDataList.Add(mission.mPrefix[i]);
			}
		}
		avt = GameData.ConvertToAvtDataFromArray(mDataList);
		// Eye, mouth and tattoo aren't in the list, so they are copied from the saved data without
		// the depot check.
		avt.nEye_ID = inData.nEye_ID;
		avt.nMouth_ID = inData.nMouth_ID;
		avt.nTattoo_ID = inData.nTattoo_ID;
		return avt;
	}

	void Close () {
		Base.GetInit ().DeleteWindow ("Panel-MemoryWindow");
	}
}
