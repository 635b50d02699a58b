/*
 * Fills a reward-box preview popup from the arguments of SetData and claims the reward on request.
 * SetData sets the claim button's caption and collider from the lock and claimed flags. It then
 * shows one of three item-slot layouts, chosen by prize count, and builds a color-tagged condition
 * text from the required and earned S counts. GetPrize sends the stored box ID to one of two
 * helpers, chosen by m_nType. A result of 2 shows each returned prize, refreshes the mission map's
 * boxes and deletes this window; any other result is shown as a notice.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class BoxPreviewWindow : MonoBehaviour {
	/// <summary>
	/// NGUI label color markup: each piece of the info text is opened with one of these tags and
	/// closed with strEnd.
	/// </summary>
	string strNormal = "[8D5656]";
	string strRed = "[FF872F]";
	string strGreen = "[55C355]";
	string strEnd = "[-]";

	public UILabel m_Label_GetPrize;
	public GameObject m_Button_GetPrize;

	List<ItemDesc> m_PrizeData = new List<ItemDesc>();
	int m_nType;
	public UILabel m_Label_Info;
	/// <summary>
	/// Stays -1 until SetData stores the box ID that GetPrize sends.
	/// </summary>
	int m_nBoxID = -1;

	/// <summary>
	/// Slot layouts for exactly one prize, two prizes, and three or more prizes; slot i in the
	/// chosen list displays m_PrizeData[i].
	/// </summary>
	public List<GameObject> m_ElementList_1 = new List<GameObject>();
	public List<GameObject> m_ElementList_2 = new List<GameObject>();
	public List<GameObject> m_ElementList_3 = new List<GameObject>();

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetData (List<ItemDesc> prizeData, bool bLock, bool bHasGet, int nType, int nRequireS, int nS, int nBoxID) {
		m_PrizeData = prizeData;
		// Read later by GetPrize: 1 claims through OutpostHelper, 2 through LevelChestHelper, and
		// any other value makes GetPrize do nothing.
		m_nType = nType;
		m_nBoxID = nBoxID;
		// The lock check comes first, so a locked box reads as locked even when bHasGet is also
		// true.
		if (bLock) {
			m_Label_GetPrize.text = "未解锁";
			m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false;
		}
		else if (bHasGet) {
			m_Label_GetPrize.text = "已领取";
			m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false;
		}
		else {
			m_Label_GetPrize.text = "领取奖励";
			m_Button_GetPrize.GetComponent<BoxCollider>().enabled = true;
		}
		// Deactivating then reactivating re-runs OnDisable and OnEnable on the button's components
		// after the caption and collider change.
		m_Button_GetPrize.SetActive (false);
		m_Button_GetPrize.SetActive (true);

		// Every layout is hidden first, so slots from an earlier call with a different prize count
		// don't stay visible.
		HideAllElement ();
		if (m_PrizeData.Count == 0) {
			// 暂时什么都不显示
		}
		else if (m_PrizeData.Count == 1) {
			SetElement_1 ();
		}
		else if (m_PrizeData.Count == 2) {
			SetElement_2 ();
		}
		else {
			SetElement_3 ();
		}

		// The required count is wrapped in strRed and the earned count in strGreen. For example,
		// nRequireS 10 and nS 3 give a second line reading 并获得10个S，已获得：3个, with only 10 and 3 in
		// those colors.
		string strTemp = string.Empty;
		strTemp += strNormal;
		strTemp += "领取条件：完成本地图所有关卡";
		strTemp += strEnd;
		strTemp += "\n";
		strTemp += strNormal;
		strTemp += "并获得";
		strTemp += strEnd;
		strTemp += strRed;
		strTemp += nRequireS.ToString ();
		strTemp += strEnd;
		strTemp += strNormal;
		strTemp += "个S，";
		strTemp += strEnd;
		strTemp += strNormal;
		strTemp += "已获得：";
		strTemp += strEnd;
		strTemp += strGreen;
		strTemp += nS.ToString ();
		strTemp += strEnd;
		strTemp += strNormal;
		strTemp += "个";
		strTemp += strEnd;

		m_Label_Info.text = strTemp;
	}
	
	/// <summary>
	/// Each of the three lists is hidden in full, regardless of which layout is shown afterwards.
	/// </summary>
	void HideAllElement () {
		for (int i = 0; i < m_ElementList_1.Count; i ++) {
			m_ElementList_1[i].SetActive (false);
		}
		for (int i = 0; i < m_ElementList_2.Count; i ++) {
			m_ElementList_2[i].SetActive (false);
		}
		for (int i = 0; i < m_ElementList_3.Count; i ++) {
			m_ElementList_3[i].SetActive (false);
		}
	}

	void SetElement_1 () {
		// The loop runs over the slot count, not the prize count; each slot is activated before
		// its Item_Element receives its prize.
		for (int i = 0; i < m_ElementList_1.Count; i ++) {
			m_ElementList_1 [i].SetActive (true);
			m_ElementList_1[i].GetComponent<Item_Element>().SetData(m_PrizeData[i]);
		}
	}

	void SetElement_2 () {
		for (int i = 0; i < m_ElementList_2.Count; i ++) {
			m_ElementList_2 [i].SetActive (true);
			m_ElementList_2[i].GetComponent<Item_Element>().SetData(m_PrizeData[i]);
		}
	}

	void SetElement_3 () {
		for (int i = 0; i < m_ElementList_3.Count; i ++) {
			m_ElementList_3 [i].SetActive (true);
			m_ElementList_3[i].GetComponent<Item_Element>().SetData(m_PrizeData[i]);
		}
	}

	/// <summary>
	/// The two branches differ only in the helper called. The response callback handles success and
	/// failure, and only success closes the window.
	/// </summary>
	void GetPrize () {
		if (m_nType == 1) {
			OutpostHelper.InStance().OnAskGetOutpost(m_nBoxID, (JObject resp) => {
				int nResult = (int)resp["result"];
				// Result 2 is the only value treated as success; every other code goes to
				// GameData.ShowNotice for display.
				if(nResult == 2)
				{
					// The prizes field is parsed as a JSON array, and each entry must carry
					// integer-parsable type and param values for ShowItemGet.
					JArray arr = JArray.Parse(resp["prizes"].ToString());//客户端应显示该奖励
					for (int i = 0; i < arr.Count; i ++) {
						GameData.ShowItemGet (new ItemDesc { type = int.Parse (arr[i]["type"].ToString ()), param = int.Parse (arr[i]["param"].ToString ()) });
					}
					// The map's boxes are refreshed before this window is deleted, so the claimed
					// box shows its new state.
					Base.GetInit().GetWindow("Panel-MissionMapWindow").GetComponent<MissionMapWindow>().RefreshBox ();
					Close ();
				}
				else {
					GameData.ShowNotice(nResult);
				}
			});
		}
		else if (m_nType == 2) {
			LevelChestHelper.InStance().OnAskGetLevelChest(m_nBoxID, (JObject resp) => {
				int nResult = (int)resp["result"];
				if(nResult == 2)
				{
					JArray arr = JArray.Parse(resp["prizes"].ToString());//客户端应显示该奖励
					for (int i = 0; i < arr.Count; i ++) {
						GameData.ShowItemGet (new ItemDesc { type = int.Parse (arr[i]["type"].ToString ()), param = int.Parse (arr[i]["param"].ToString ()) });
					}
					Base.GetInit().GetWindow("Panel-MissionMapWindow").GetComponent<MissionMapWindow>().RefreshBox ();
					Close ();
				}
				else {
					GameData.ShowNotice(nResult);
				}
			});
		}
	}

	void Close () {
		// Deletes this popup through Base by its registered window name.
		Base.GetInit().DeleteWindow ("Panel-BoxPreviewWindow");
	}
}
