/*
 * Loads the mission table from the template database into a dictionary keyed by mission id, and
 * answers mission lookups and per-cloth score queries. Start creates the dictionary, so it must
 * run before FindMissionTle. Clear sets the dictionary to null, so lookups after Clear need
 * another Start. Evaluation scores are not cached: each call runs a new query against the
 * missioneva table.
 */
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;
using Newtonsoft.Json.Linq;

public class MissionHelper : Singleton<MissionHelper> {
	private Dictionary<int, MissionTle> mMissionTles;

	public MissionHelper ()
	{

	}

	/// <summary>
	/// Returns null for an id that Start did not load.
	/// </summary>
	public MissionTle FindMissionTle(int nid) {
		if (mMissionTles.ContainsKey(nid)) {
			return mMissionTles [nid];
		}
		return null;
	}

	/// <summary>
	/// Returns the eva value of the first row matching the mission and cloth. Because 0 is also
	/// returned when no row matches, a result of 0 can mean either a real score of 0 or missing
	/// data.
	/// </summary>
	public int MissionEvaluateClothScore (int nMissionID, int cloth)
	{
		SqliteHelper helper = Singleton<DBHelper>.InStance().GetTleDBHelper();
		int nScore = 0;

		string sqlString = string.Format("SELECT {0} FROM {1} WHERE mission = {2} AND cloth = {3}", "eva", "missioneva", nMissionID, cloth);

		SqliteDataReader reader = helper.ExeQuery(sqlString);
		if (!reader.HasRows) {
			DebugLogManager.Log("无法找到装扮" + cloth + "在任务" + nMissionID + "的评价数据");

			reader.Dispose();

			return 0;
		}

		// Only the first matching row is read, so any further rows for the same pair are ignored.
		reader.Read();

		nScore = reader.GetInt32(0);

		reader.Dispose();

		return nScore;
	}

	public void Start() {
		mMissionTles = new Dictionary<int, MissionTle>();


		SqliteHelper helper = Singleton<DBHelper>.InStance().GetTleDBHelper();
		SqliteDataReader reader = helper.ReadTable("mission");

		// With an empty table the dictionary stays empty but non-null, so lookups return null
		// instead of failing.
		if (!reader.HasRows) {

			DebugLogManager.Log("地图任务数据表为空");

			return;
		}

		int nColumnID = 0;

		string rawstring = string.Empty;
		string strParse = string.Empty; 
		string extstring = string.Empty;

		MissionTle mission = null;

		// Columns are read by position: 0 id, 1 language key for the name, 2 map, 3 background
		// image, 4 and 5 dot strings, 6 time limit, 7 and 8 dot-string talk lists, 9 image.
		while(reader.Read()) {

			mission = new MissionTle();

			mission.mMissionID = reader.GetInt32(0);
			nColumnID = reader.GetInt32(1);
			mission.mName = Singleton<LanguageHelper>.InStance().FindLanguage(nColumnID);
			mission.mMap = reader.GetInt32(2);
			mission.mBackImageID = reader.GetInt32(3);

			strParse = reader.GetString(4);

			Common.UnserializeDotString(strParse, ref mission.mDisable);

			extstring = reader.GetString(5);
			Common.UnserializeDotString(extstring, ref mission.mPrefix);

			mission.mTimeLimit = reader.GetInt32(6);

			rawstring = reader.GetString(7);

			Common.UnserializeDotString(rawstring, ref mission.mStartTalk);

			rawstring = reader.GetString(8);
			Common.UnserializeDotString(rawstring, ref mission.mAfterTalk);
			mission.mAfterTlakImg = reader.GetInt32(9);
			// Dictionary.Add throws if two rows share a mission id.
			mMissionTles.Add(mission.mMissionID, mission);
		}

		reader.Dispose();
	}

	public void Clear() {
		if (mMissionTles != null) {
			mMissionTles.Clear();
			mMissionTles = null;
		}
	}

	/// <summary>
	/// Plain record filled by Start; materials is not set anywhere in this class.
	/// </summary>
	public class MissionTle
	{
		public int mMissionID;
		public string mName = string.Empty;
		public int mMap;//使用的地图
		public int mBackImageID; // 该次实践前的美人图
		public int[] mDisable = new int[16]; //装扮索引0 服装 1 头钗 2衣服 3发型 4袜子 5鞋子
		public int[] mPrefix = new int[16]; // 前缀加成
		public int mTimeLimit; //实践时间限制. 0表时无限制
		public List<int> mStartTalk = new List<int>(); // 对话ID
		public List<int> mAfterTalk = new List<int>(); // 对话ID
		public int mAfterTlakImg;
		public List<int> materials = new List<int>(); //实践所需材料材料
	}
}
