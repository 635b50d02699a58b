/*
 * Shows one attire entry (icon, name, level marker and an owned or not-owned sign) for an attire
 * ID, and on click opens the try-on window dressed in that attire. SetAttireID stores the ID and
 * fills the visuals from the attire table and the player's attire depot. OnClick reuses the stored
 * ID, building avatar data from it and adding the player's current eyes, mouth and tattoo.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuitDetail_Element : MonoBehaviour {

	public GameObject m_HasGetSign;
	public GameObject m_NoGetSign;

	public GameObject m_IconObj;
	public GameObject m_NameLabel;
	public List<GameObject> m_Lv_List = new List<GameObject> ();

	/// <summary>
	/// Stays 0 until SetAttireID runs, and OnClick treats 0 as no attire assigned.
	/// </summary>
	private int m_nID = 0;

	void  SetAttireID(int nID) {
		m_nID = nID;

		DownloadManager.GetInit ().LoadTexture (nID, (UnityEngine.Texture pic)=>{
			m_IconObj.GetComponent<UITexture>().mainTexture = pic;
		});

		AttireTle attire = AttireTleHelper.InStance ().FindAttireTle (nID);
		if (attire != null) {
			m_NameLabel.GetComponent<UILabel>().text = attire.strName;
		}
		for (int k = 0; k < m_Lv_List.Count; k++)
		{
			// Markers are 1-based: nLv 3 lights m_Lv_List[2] only, and with no table entry every
			// marker is hidden.
			if (attire != null && (uint)(k + 1) == attire.nLv)
			{
				m_Lv_List[k].SetActive(true);
			}
			else
			{
				m_Lv_List[k].SetActive(false);
			}
		}

		// Both signs are hidden first, so an ID missing from the depot shows neither; nActiveFlag
		// 1 shows the owned sign and any other value the not-owned sign.
		m_HasGetSign.SetActive (false);
		m_NoGetSign.SetActive (false);

		AttireInst ai = AttrireDepotHelper.InStance ().FindAttireInstByID (nID);
		if (ai != null) {
			if(ai.nActiveFlag == 1){
				m_HasGetSign.SetActive (true);
			}else{
				m_NoGetSign.SetActive (true);
			}
		}
	}
	
	void OnClick()
	{
		if (m_nID == 0)
						return;

		List<int> attireArray = new List<int>();
		attireArray.Add (m_nID);
		AvtData data = GameData.ConvertToAvtDataFromArray (attireArray);

		data.nEye_ID = PlayerHelper.InStance().mEyes;
		data.nMouth_ID = PlayerHelper.InStance().mMouth;
		data.nTattoo_ID = PlayerHelper.InStance().mAdorn;

		// The try-on window is activated, its worn attire cleared, then reset with the built
		// avatar data before it receives the attire ID.
		Base.GetInit ().GetWindow ("Panel-TryOnWindow").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-TryOnWindow").GetComponent<ClothingManager> ().DeleteAttire (false);
		Base.GetInit ().GetWindow ("Panel-TryOnWindow").SendMessage ("Reset", data, SendMessageOptions.DontRequireReceiver);

		Base.GetInit ().GetWindow ("Panel-TryOnWindow").SendMessage ("SetAttireID", m_nID, SendMessageOptions.DontRequireReceiver);
	}
}
