/*
 * Tracks suit honors. Start loads the suit templates from the template database's "suit" table. At
 * login, InitializeSuithornor builds one status for each loaded template, counts the clothes
 * already held in the depot, applies the server's prize flags, and subscribes to the new-cloth
 * event. OnEventNewCloth then keeps the collections current and raises a status event when a suit
 * becomes complete. OnAskSuitHornorPrize marks a prize as taken and adds the reward. Start must
 * run before InitializeSuithornor, because statuses are built only for templates that are already
 * loaded.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using Newtonsoft.Json.Linq;

// 套装荣誉管理
public class SuitHornorHelper : Singleton<SuitHornorHelper>
{
    // 玩家的套装荣誉状态, 附带已收集的服装
    public class LadiesAchieveSuitStatusExt : LadiesAchieveSuitStatus
    {
        public List<int> collect = new List<int>();     // 套装中已拥有的服装
    }

    public Dictionary<int, SuitHornor> mSuitHornorTle = new Dictionary<int, SuitHornor>();
    public Dictionary<int, LadiesAchieveSuitStatusExt> mLadiesSuitHornor = new Dictionary<int, LadiesAchieveSuitStatusExt>();

    /// <summary>
    /// Reads columns by position: 0 id, 1 label, 2 language id of the name, 3 the suit's cloth
    /// list, 4 type, 5 p1, 6 p2.
    /// </summary>
    public void Start()
    {
        mSuitHornorTle.Clear();

        SqliteHelper h = DBHelper.InStance().GetTleDBHelper();
        SqliteDataReader reader = h.ReadTable("suit");
        while (reader.Read())
        {
            SuitHornor tle = new SuitHornor();
            tle.id = reader.GetInt32(0);
            tle.label = reader.GetInt32(1);
            tle.name = LanguageHelper.InStance().FindLanguage(reader.GetInt32(2));
            // Fills tle.ctx with the suit's cloth ids, which the collect lists and IsSuitOk
            // compare against.
            Common.UnserializeDotString(reader.GetString(3), ref tle.ctx);
            tle.type = reader.GetInt32(4);
            tle.p1 = reader.GetInt32(5);
            tle.p2 = reader.GetInt32(6);

            // A repeated id in the table throws on Add.
            mSuitHornorTle.Add(tle.id, tle);
        }
        reader.Dispose();
    }

    public void Clear()
    {
        // This also drops the templates, so Start has to run again before the next
        // InitializeSuithornor.
        mSuitHornorTle.Clear();
        mLadiesSuitHornor.Clear();
    }

    public LadiesAchieveSuitStatusExt FindLadiesSuitHornor(int id)
    {
        if (mLadiesSuitHornor.ContainsKey(id))
        {
            return mLadiesSuitHornor[id];
        }
        return null;
    }

    // 套装是否已经收集完成
    public bool IsSuitOk(int id)
    {
        LadiesAchieveSuitStatusExt ext = FindLadiesSuitHornor(id);
        if (ext == null)
        {
            return false;
        }
        // A suit is complete once the collected count reaches the template's cloth count; for
        // example, 3 of 4 gives false, and 4 of 4 gives true.
        return ext.collect.Count >= mSuitHornorTle[id].ctx.Count;
    }

    // 登录时初始化: 奖励状态来自服务器, 收集情况来自服装仓库
    public void InitializeSuithornor(JToken resp)
    {
        mLadiesSuitHornor.Clear();
        foreach (KeyValuePair<int, SuitHornor> pair in mSuitHornorTle)
        {
            LadiesAchieveSuitStatusExt ext = new LadiesAchieveSuitStatusExt();
            ext.id = pair.Key;
            for (int i = 0; i < pair.Value.ctx.Count; i++)
            {
                AttireInst inst = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(pair.Value.ctx[i]);
                // A cloth counts only if the depot holds an instance with a nonzero nActiveFlag.
                if (inst != null && inst.nActiveFlag != 0)
                {
                    ext.collect.Add(pair.Value.ctx[i]);
                }
            }
            mLadiesSuitHornor.Add(ext.id, ext);
        }

        // The server only sets prize flags, and an id with no loaded template is logged and
        // skipped.
        JArray infos = JArray.Parse(resp["info"].ToString());
        for (int i = 0; i < infos.Count; i++)
        {
            LadiesAchieveSuitStatusExt ext = FindLadiesSuitHornor((int)infos[i]["id"]);
            if (ext == null)
            {
                DebugLogManager.Log("无法查找到套装荣誉数据, id:" + infos[i]["id"]);
                continue;
            }
            ext.prize = (int)infos[i]["prize"];
        }

        Singleton<GameEventDispatcher>.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_CLOTHDEPOT_NEWCLOTH, new GameEventDispatcher.EventProtoType(this.OnEventNewCloth));
    }

    // 获得新服装时更新套装收集, 套装集齐时通知成就
    public void OnEventNewCloth(int param, int val)
    {
        foreach (KeyValuePair<int, SuitHornor> pair in mSuitHornorTle)
        {
            // Only suits that contain the new cloth are touched, and one cloth can belong to
            // several suits.
            if (!pair.Value.ctx.Contains(param))
            {
                continue;
            }
            LadiesAchieveSuitStatusExt ext = FindLadiesSuitHornor(pair.Key);
            // Skipping a cloth that is already collected keeps the count from growing when the
            // same cloth arrives again.
            if (ext == null || ext.collect.Contains(param))
            {
                continue;
            }
            ext.collect.Add(param);
            if (IsSuitOk(pair.Key))
            {
                // Raised with the suit id and 1, right after the added cloth makes the suit
                // complete.
                Singleton<GameEventDispatcher>.InStance().OnActiveEvent(EGameActionDefine.EACTION_SUITHONOR_STATUSCHANGED, pair.Key, 1);
            }
        }
    }

    // 领取套装荣誉奖励
    public void OnAskSuitHornorPrize(int id, Action<JObject> cb)
    {
        CSAskGetSuitPrize req = new CSAskGetSuitPrize();
        req.sid = id;
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            int result = (int)resp["result"];
            if (result == 2)
            {
                // The status is found by the "sid" in the reply, not by the requested id; if none
                // is found, the flag is not set, but the item is still added.
                LadiesAchieveSuitStatusExt ext = FindLadiesSuitHornor((int)resp["sid"]);
                if (ext != null)
                {
                    ext.prize = 1;
                }
                ItemDesc item = new ItemDesc();
                item.type = (int)resp["item"]["type"];
                item.param = (int)resp["item"]["param"];
                Singleton<PlayerHelper>.InStance().AddItem(item);
            }
            if (cb != null)
            {
                cb(resp);
            }
        });
    }
}
