/*
 * Controls a mission map: it sets the map window's scroll limits and starting view, places the
 * character on the current point and walks it along a path of waypoints. Start broadcasts Reset,
 * which builds m_Map_Path from each point's path objects followed by the point itself; a point's
 * m_nMap_Index is used as an index into that list. When Base.m_nNewMissionPoint is set, LookAt
 * hides the character popup and schedules CallGirlMove after 3.5 s and NewbieEvent after 5 s.
 * Update then steps the character one waypoint at a time to the destination index. NewbieEvent
 * opens the cover window for the new point's mission and clears the new point.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

public class Map_Ctrl : MonoBehaviour {
	// 模特相关
	public GameObject m_Actor_Obj;
	/// <summary>
	/// Index in m_Map_Path of the waypoint the character last reached; m_nActor_DestPos is the
	/// target index, and the two being equal means it stands still.
	/// </summary>
	private int m_nActor_CurPos;
	private int m_nActor_DestPos;

	// Point相关
	public List<int> m_Point_ID_List = new List<int>();
	public List<GameObject> m_Point_Obj_List = new List<GameObject>();

	// 路径相关
	private List<GameObject> m_Map_Path = new List<GameObject>();

	// UI相关 -- 左下右上
	public int nLeft;
	public int nRight;
	public int nTop;
	public int nBottom;

	private float ftLeft;
	private float ftRight;
	private float ftTop;
	private float ftBottom;
	/// <summary>
	/// Converts the inspector bounds to the values sent to the map window; for example, nLeft -640
	/// gives -640 × 0.0015625 = -1.
	/// </summary>
	private float ftUIScale = 0.0015625f;

	public List<GameObject> m_BoxList = new List<GameObject>();

	/// <summary>
	/// Static, so the OnAskBuyGem request in Start is sent only on the first Start of any Map_Ctrl
	/// while the field stays true.
	/// </summary>
	public static bool m_bRequestInitPrize = false;

	public void RefreshBox () {
		for (int i = 0; i < m_BoxList.Count; i ++) {
			// Each box gets Reset, so it rereads its own state.
			m_BoxList[i].SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	// Use this for initialization
	void Start () {
		// Reset runs first on this component and its children, building m_Map_Path and placing the
		// character, which the moves scheduled by LookAt rely on.
		BroadcastMessage ("Reset", SendMessageOptions.DontRequireReceiver);
		LookAt ();
		SmallLoading.GetInit().Close(E_CloseType.All);

		MapLoad_Complete ();

		if (m_bRequestInitPrize != true) {
			m_bRequestInitPrize = true;
			// The response is ignored; the request is sent with a no-op callback.
			System.Action<JObject> buygem = (JObject sp) => {
				return;
			};
			ShareManager.GetInit().OnAskBuyGem("1", 1, 1, 1, buygem);
		}
	}

	void MapLoad_Complete () {
		// 播放成就达成
		if (Base.m_bNewAchieve == true) {
			// The flag is cleared before showing the tip, so a later map load doesn't show it
			// again; the tip window is deleted 5 s later.
			Base.m_bNewAchieve = false;
			Base.GetInit().GetWindow ("Panel-AchieveCompassWindow").SetActive (true);
			Base.GetInit().GetWindow ("Panel-AchieveCompassWindow").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
			Invoke ("DeleteAchieveTip", 5f);
		}
	}

	void DeleteAchieveTip () {
		Base.GetInit().DeleteWindow ("Panel-AchieveCompassWindow");
	}

	// Update is called once per frame
	void Update () {
		UpdateActorPos ();
	}

	/// <summary>
	/// Moves the character toward the adjacent index in the direction of the destination at 0.35
	/// units per second. For example, with CurPos 2 and DestPos 5 it heads for waypoint 3, sets
	/// CurPos to 3 once within 0.01, then heads for 4, and so on.
	/// </summary>
	void UpdateActorPos () {
		if (m_nActor_CurPos == m_nActor_DestPos) {
			return;
		}

		int nDest = 0;
		if (m_nActor_CurPos > m_nActor_DestPos) {
			nDest = m_nActor_CurPos - 1;
		}
		else {
			nDest = m_nActor_CurPos + 1;
		}

		Vector3 actorPos = m_Actor_Obj.transform.position;
		Vector3 destPos = m_Map_Path [nDest].transform.position;
		// Faces left when the next waypoint is at or left of the character, right otherwise.
		if (actorPos.x >= destPos.x) {
			m_Actor_Obj.SendMessage ("Girl_Left", SendMessageOptions.DontRequireReceiver);
		}
		else {
			m_Actor_Obj.SendMessage ("Girl_Right", SendMessageOptions.DontRequireReceiver);
		}
		actorPos = Vector3.MoveTowards (actorPos, destPos, Time.deltaTime * 0.35f);
		// The index advances only within 0.01 of the waypoint, and the next step starts from
		// wherever the character is.
		if (Vector3.Distance (actorPos, destPos) < 0.01f) {
			m_nActor_CurPos = nDest;
		}
		
		m_Actor_Obj.transform.position = actorPos;
		
		// Runs only on the frame of arrival, since the next frame returns early once the indices
		// match.
		if (m_nActor_CurPos == m_nActor_DestPos) {
			m_Actor_Obj.SendMessage ("Show_Girl_UI", SendMessageOptions.DontRequireReceiver);
		}
	}

	void LookAt () {
		// Zero means no newly unlocked point, so the reveal sequence is skipped.
		if (Base.m_nNewMissionPoint == 0)
		{
			return;
		}
		
		// The world map is hidden and map dragging is disabled for the sequence; NewbieEvent
		// reopens both 5 s later.
		Base.GetInit ().GetWindow ("Panel-WorldMapWindow").SetActive (false);
		Base.GetInit ().GetWindow ("Panel-MissionMapWindow").GetComponent<MissionMapWindow> ().CloseDragObj ();
		
		m_Actor_Obj.SendMessage ("Hide_Girl_UI", SendMessageOptions.DontRequireReceiver);
		Invoke ("CallGirlMove", 3.5f);
		Invoke ("NewbieEvent", 5f);
		// Every child with a ShowPoint handler receives the new point ID.
		BroadcastMessage ("ShowPoint", Base.m_nNewMissionPoint, SendMessageOptions.DontRequireReceiver);
	}

	void CallGirlMove () {
		GameData.m_nCurPoint = Base.m_nNewMissionPoint;
		MissionPoint temp = MapHelper.InStance ().FindMapMissionPoint (Base.m_nNewMissionPoint);
		// Only points that have a mission update the player's mission point.
		if (temp.nMissionID != 0) {
			PlayerHelper.InStance ().mPoint = temp.nMissionID;
		}
		int nTarget = 0;
		for (int i = 0; i < m_Point_ID_List.Count; i ++) {
			if (Base.m_nNewMissionPoint == m_Point_ID_List[i])
			{
				nTarget = m_Point_Obj_List[i].GetComponent<Map_Point>().m_nMap_Index;
				break;
			}
		}
		// A target of 0 is treated as no move, so a point missing from m_Point_ID_List, or one
		// whose m_nMap_Index is 0, leaves the character in place.
		if (nTarget != 0) {
			Girl_Move (nTarget);
		}
	}

	void NewbieEvent () {
		Base.GetInit ().GetWindow ("Panel-WorldMapWindow").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-WorldMapWindow").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);

		MissionPoint temp = MapHelper.InStance ().FindMapMissionPoint (Base.m_nNewMissionPoint);
		if (temp == null) {
			return;
		}
		// Opens the cover window matching the new point's mission type. ID_ATTIRE_MAKE, MENOY_TREE
		// and unlisted IDs open nothing.
		switch (temp.nMissionID) {
		case (int)NModePointID.ID_GIRL_STATUS:
			Base.GetInit().GetWindow("Panel-Cover-Mission-2").SetActive(true);
			Base.GetInit().GetWindow("Panel-Cover-Mission-2").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			break;
		case (int)NModePointID.ID_ATTIRE_MAKE:
			break;
		case (int)NModePointID.LEVEL_PRIZE:
			Base.GetInit().GetWindow("Panel-Cover-LevelPrize").SetActive(true);
			Base.GetInit().GetWindow("Panel-Cover-LevelPrize").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			break;
		case (int)NModePointID.ACHIEVE:
			Base.GetInit().GetWindow("Panel-Cover-Achieve").SetActive(true);
			Base.GetInit().GetWindow("Panel-Cover-Achieve").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			break;
		case (int)NModePointID.COIN_BANK:
			Base.GetInit().GetWindow("Panel-Cover-CoinBank").SetActive(true);
			Base.GetInit().GetWindow("Panel-Cover-CoinBank").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			break;
		case (int)NModePointID.SUIT:
			Base.GetInit().GetWindow("Panel-Cover-SuitAchieve").SetActive(true);
			Base.GetInit().GetWindow("Panel-Cover-SuitAchieve").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			break;
		case (int)NModePointID.WITCH_ACTIVITY:
			Base.GetInit().GetWindow("Panel-HuoDong").SetActive(true);
			Base.GetInit().GetWindow("Panel-HuoDong").SendMessage("SetIndex", 0, SendMessageOptions.DontRequireReceiver);
			Base.GetInit().GetWindow("Panel-HuoDong").SendMessage("SetPart", 3, SendMessageOptions.DontRequireReceiver);
			break;
		case (int)NModePointID.AVT_SUIT:
			Base.GetInit().GetWindow("Panel-Cover-AttireMake").SetActive(true);
			Base.GetInit().GetWindow("Panel-Cover-AttireMake").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			// The depot window is preset to item type 0 and the dress part before the attire cover
			// is used.
			Base.GetInit().GetWindow ("Panel-DepotWindow").GetComponent<DepotWindow>().m_nItemType = 0;
			Base.GetInit().GetWindow ("Panel-DepotWindow").GetComponent<DepotWindow>().m_ePart = AttireTle.EAvtPart.DRESS;
			break;
		case (int)NModePointID.ID_ATTIRE_COLLECTION:
			Base.GetInit().GetWindow("Panel-Cover-To_1v1").SetActive(true);
			Base.GetInit().GetWindow("Panel-Cover-To_1v1").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			break;
		case (int)NModePointID.CASH_SHOP:
			Base.GetInit().GetWindow("Panel-Cover-ToAinShop").SetActive(true);
			Base.GetInit().GetWindow("Panel-Cover-ToAinShop").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			break;
		case (int)NModePointID.LUCKY_ROLL:
			Base.GetInit().GetWindow("Panel-Cover-To_LuckyRoll").SetActive(true);
			Base.GetInit().GetWindow("Panel-Cover-To_LuckyRoll").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			break;
		case (int)NModePointID.MENOY_TREE:
			break;
		case (int)NModePointID.SUMMER_GAMING:
			Base.GetInit().GetWindow("Panel-Cover-Gaming").SetActive(true);
			Base.GetInit().GetWindow("Panel-Cover-Gaming").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			break;
		default:
			break;
		}
		// Cleared only after the cover is chosen; a missing point returns above and leaves it set
		// with dragging still closed.
		Base.m_nNewMissionPoint = 0;
		Base.GetInit ().GetWindow ("Panel-MissionMapWindow").GetComponent<MissionMapWindow> ().OpenDragObj ();
	}

	/// <summary>
	/// The look target is the negated point position clamped to the bounds. For example, with
	/// ftLeft -1 and ftRight 0.5, a point at x 0.8 gives -0.8, and one at x -0.9 gives 0.9, clamped
	/// to 0.5.
	/// </summary>
	void Reset () {
		ftLeft = nLeft * ftUIScale;
		ftRight = nRight * ftUIScale;
		ftTop = nTop * ftUIScale;
		ftBottom = nBottom * ftUIScale;

		// The bottom bound is sent as the minimum top and the top bound as the maximum; left and
		// right bounds are sent as the min and max left.
		Base.GetInit ().GetWindow ("Panel-MissionMapWindow").SendMessage ("SetMinTop", ftBottom, SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().GetWindow ("Panel-MissionMapWindow").SendMessage ("SetMaxTop", ftTop, SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().GetWindow ("Panel-MissionMapWindow").SendMessage ("SetMinLeft", ftLeft, SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().GetWindow ("Panel-MissionMapWindow").SendMessage ("SetMaxLeft", ftRight, SendMessageOptions.DontRequireReceiver);
		
		// Stays -1 when the current point isn't on this map, which centres the view at 0,0 and
		// leaves the character where it is.
		int nCurPoint = -1;
		for (int i = 0; i < m_Point_ID_List.Count; i ++) {
			if (GameData.m_nCurPoint == m_Point_ID_List[i]) {
				nCurPoint = i;
				break;
			}
		}
		if (nCurPoint == -1) {
			// 当前地图
			Base.GetInit ().GetWindow ("Panel-MissionMapWindow").SendMessage ("SetDest_X", 0f, SendMessageOptions.DontRequireReceiver);
			Base.GetInit ().GetWindow ("Panel-MissionMapWindow").SendMessage ("SetDest_Y", 0f, SendMessageOptions.DontRequireReceiver);
		}
		else {
			Vector3 Look = Vector3.zero;
			// 第一次进游戏
			Look = m_Point_Obj_List[nCurPoint].transform.position;
			
			// 新解锁的点
			for (int i = 0; i < m_Point_ID_List.Count; i ++) {
				if (Base.m_nNewMissionPoint == m_Point_ID_List[i]) {
					Look = m_Point_Obj_List[i].transform.position;
					break;
				}
			}
			
			float ftLook_x = Mathf.Clamp (-Look.x, ftLeft, ftRight);
			float ftLook_y = Mathf.Clamp (-Look.y, ftBottom, ftTop);
			Base.GetInit ().GetWindow ("Panel-MissionMapWindow").SendMessage ("SetDest_X", ftLook_x, SendMessageOptions.DontRequireReceiver);
			Base.GetInit ().GetWindow ("Panel-MissionMapWindow").SendMessage ("SetDest_Y", ftLook_y, SendMessageOptions.DontRequireReceiver);
			
			//玩家和点
			m_Actor_Obj.transform.position = m_Point_Obj_List[nCurPoint].transform.position;
			m_nActor_CurPos = m_Point_Obj_List[nCurPoint].GetComponent<Map_Point>().m_nMap_Index;
			// Current and destination indices start equal, so the character stays put until
			// Girl_Move sets a new destination.
			m_nActor_DestPos = m_nActor_CurPos;
		}

		//生成路径
		for (int i = 0; i < m_Point_Obj_List.Count; i ++) {
			m_Map_Path.AddRange (m_Point_Obj_List [i].GetComponent<Map_Point> ().m_Path_List);
			m_Map_Path.Add (m_Point_Obj_List [i]);
		}

		Debug.Log ("大地图路径点数量" + m_Map_Path.Count);
	}

	void Girl_Move (int nDest) {
		// Only the destination is set here; Update performs the walk, and the popup is hidden only
		// when a walk is needed.
		m_nActor_DestPos = nDest;
		if (m_nActor_CurPos == m_nActor_DestPos) {
			return;
		}
		m_Actor_Obj.SendMessage ("Hide_Girl_UI", SendMessageOptions.DontRequireReceiver);
	}
}
