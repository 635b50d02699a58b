/*
 * Moves from mission confirmation into dressing for the current mission after a short loading
 * delay. EventFun closes and deletes the mission panels, then looks up the mission for
 * PlayerHelper.mPoint. With no match it stops there, leaving only the panels closed. Otherwise it
 * dresses m_Girl from the mission's prefix items plus the player's eyes, mouth and adornment,
 * opens the clothing panel in MissionChange mode and steps the cover panels.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionToChange : MonoBehaviour {
	
	void OnClick()
	{
		SmallLoading.GetInit().Open(5.0f, true);
		// Invoke finds EventFun by name, so renaming that method silently stops the switch from
		// happening.
		Invoke("EventFun", 1.45f);
	}

	void EventFun()
	{
		Base.GetInit ().GetWindow ("Panel-MissionConfirm").SetActive (false);
		Base.GetInit ().DeleteWindow ("Panel-MissionConfirm");
		
		Base.GetInit ().GetWindow ("Panel-Mission").SendMessage ("HideAll", SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().GetWindow ("Panel-Mission").SetActive (false);
		Base.GetInit ().DeleteWindow ("Panel-Mission");

		
		MissionHelper.MissionTle tle = Singleton<MissionHelper>.InStance().FindMissionTle(Singleton<PlayerHelper> .InStance().mPoint);
		if (tle == null)
		{
			return;
		}
		
		List<int> templist = new List<int> ();
		// Copies the prefix array into a list, the form ConvertToAvtDataFromArray is given here.
		for (int j = 0; j < tle.mPrefix.Length; j++) 
		{
			templist.Add(tle.mPrefix[j]);
		}
		
		AvtData tmpdata = GameData.ConvertToAvtDataFromArray (templist);
		// Face parts are taken from the player's current settings, not from the mission prefix.
		tmpdata.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
		tmpdata.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth; ;
		tmpdata.nTattoo_ID = Singleton<PlayerHelper>.InStance ().mAdorn;
		
		Base.GetInit ().m_Girl.SetActive (true);
		Base.GetInit ().m_Girl.SendMessage ("HideAll", SendMessageOptions.DontRequireReceiver);
		// Order matters: HideAll clears the model, Reset applies the new avatar data, and then the
		// background is set and ShowGirl displays it.
		Base.GetInit ().m_Girl.SendMessage ("Reset", tmpdata, SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().m_Girl.SendMessage ("Change_BG", GameData.GetCurRoomBGResID (), SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().m_Girl.SendMessage ("ShowGirl", SendMessageOptions.DontRequireReceiver);

		Base.GetInit ().GetWindow ("Panel-ChangeClothing").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-ChangeClothing").SendMessage ("Reset", EUI_Type.MissionChange, SendMessageOptions.DontRequireReceiver);

		// Only missions with a non-zero mTimeLimit open the ready-to-go panel; zero skips it.
		if (tle.mTimeLimit == 0) {
						} else {
				Base.GetInit ().GetWindow ("Panel-1v1-ReadyToGo").SetActive (true);
				Base.GetInit ().GetWindow ("Panel-1v1-ReadyToGo").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
				}

		Base.GetInit ().GetWindow ("Panel-Cover-ChangeAttire").SendMessage ("Cover_Next", SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().GetWindow ("Panel-Cover-Mission-2").SendMessage ("Cover_Next", SendMessageOptions.DontRequireReceiver);

		// Points 3, 6 and 5 each open their own cover panel, but only when FindMapMissionStatus
		// has no record for that point yet.
		if (Singleton<PlayerHelper>.InStance().mPoint == 3) 
		{
			MissionStatus tlet = Singleton<PlayerMissionHelper> .InStance().FindMapMissionStatus(Singleton<PlayerHelper> .InStance().mPoint);
			if (tlet == null)
			{
				Base.GetInit ().GetWindow ("Panel-Cover-Mission-3").SetActive (true);
				Base.GetInit ().GetWindow ("Panel-Cover-Mission-3").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
			}
				}
		if (Singleton<PlayerHelper>.InStance().mPoint == 6) 
		{
			MissionStatus tlet = Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(Singleton<PlayerHelper>.InStance().mPoint);
			if (tlet == null)
			{
				Base.GetInit ().GetWindow ("Panel-Cover-ToBeauty").SetActive (true);
				Base.GetInit ().GetWindow ("Panel-Cover-ToBeauty").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
			}
				}
		if (Singleton<PlayerHelper>.InStance().mPoint == 5) 
		{
			MissionStatus tlet = Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(Singleton<PlayerHelper>.InStance().mPoint);
			if (tlet == null)
			{
				Base.GetInit ().GetWindow ("Panel-Cover-Press").SetActive (true);
				Base.GetInit ().GetWindow ("Panel-Cover-Press").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
			}
				}

	}
	
}
