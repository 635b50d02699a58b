/*
 * Keeps the client-side state of a tiered prize bank in a singleton. The state is a list of
 * server-sent context rows per tier, plus per-tier prize levels, claim flags, and counts of
 * missions graded S or better. InitializeCoilBankInfo must run before OnAskCoilBankInit, because
 * the init reply handler adds rows into the lists it creates. InitializeCoilBankInfo also counts
 * mission grades from PlayerMissionHelper and subscribes to mission-finish events so the counts
 * are rebuilt after each S-or-better finish. The level-up and prize requests post to the server,
 * and only a reply whose result is 2 changes player currency or these arrays.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class CoilBankHelper : Singleton<CoilBankHelper>
{
    public bool mInitFlag;
    /// <summary>
    /// Indexed 0 to 3; the tier enum's values 1 to 3 index it directly, and ECOILBANKLV_MAX equals
    /// the length 4.
    /// </summary>
    public List<CoilBankCtx>[] mCoilCtxs = new List<CoilBankCtx>[4];
    public int[] mPrizeLv = new int[4];
    /// <summary>
    /// After Clear every slot holds 1, but a fresh instance starts at 0, and OnAskCoilBankInit
    /// never writes slot 0.
    /// </summary>
    public int[] mGetPrizeFlag = new int[4];
    /// <summary>
    /// Slot k counts missions graded at tier k or higher; slot 0 is never incremented.
    /// </summary>
    public int[] mMissionStatus = new int[4];

    public CoilBankHelper()
    {
    }

    /// <summary>
    /// Leaves the lists allocated but empty, so FindCoilBankCtx still works after Clear and simply
    /// returns null.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < 4; i++)
        {
            if (this.mCoilCtxs[i] != null)
            {
                this.mCoilCtxs[i].Clear();
            }
            this.mPrizeLv[i] = 0;
            this.mGetPrizeFlag[i] = 1;
            this.mMissionStatus[i] = 0;
        }
        this.mInitFlag = false;
    }

    public void InitializeCoilBankInfo()
    {
        // Lists are created here on first use, so FindCoilBankCtx and the init reply handler throw
        // a null reference if this has not run yet.
        for (int i = 0; i < this.mCoilCtxs.Length; i++)
        {
            if (this.mCoilCtxs[i] == null)
            {
                mCoilCtxs[i] = new List<CoilBankCtx>();
            }
            else
            {
                this.mCoilCtxs[i].Clear();
            }
        }
        this.InitializeCoilBankContent();
        // Each call registers the handler again with the dispatcher.
        Singleton<GameEventDispatcher>.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_MAPMISSION_FINISH, new GameEventDispatcher.EventProtoType(this.OnEventMissionFinish));
    }

    /// <summary>
    /// Returns the first row of the tier whose plev equals session, or null when none matches.
    /// </summary>
    public CoilBankCtx FindCoilBankCtx(ECoilBankLv lv, int session)
    {
        for (int i = 0; i < this.mCoilCtxs[(int) lv].Count; i++)
        {
            if (this.mCoilCtxs[(int) lv][i].plev == session)
            {
                return this.mCoilCtxs[(int) lv][i];
            }
        }
        return null;
    }

    public void OnAskCoilBankInit(Action<JObject> cb)
    {
        CSAskCoilBankInit data_obj = new CSAskCoilBankInit();
        UnityHttpHelper.InStance().PostLit(data_obj, 0x2710, delegate (JObject resp) {
            int result = (int) resp["result"];
            if (result == 2)
            {
                JObject infos = JObject.Parse(resp["infos"].ToString());
                // The keys of "infos" are ignored; each value must be a JSON array of row objects,
                // and each row's own lv picks its list.
                foreach (KeyValuePair<string, JToken> pair in infos)
                {
                    JArray ctxArray = JArray.Parse(pair.Value.ToString());
                    for (int i = 0; i < ctxArray.Count; i++)
                    {
                        CoilBankCtx ctx = new CoilBankCtx();
                        ctx.lv = int.Parse(ctxArray[i]["lv"].ToString());
                        ctx.plev = int.Parse(ctxArray[i]["plev"].ToString());
                        ctx.minv = int.Parse(ctxArray[i]["minv"].ToString());
                        ctx.maxv = int.Parse(ctxArray[i]["maxv"].ToString());
                        ctx.prize = int.Parse(ctxArray[i]["prize"].ToString());
                        ctx.lvtp = int.Parse(ctxArray[i]["lvtp"].ToString());
                        ctx.lvnum = int.Parse(ctxArray[i]["lvnum"].ToString());
                        // A server lv outside 0 to 3 throws IndexOutOfRange. Rows are appended, so
                        // a second init without InitializeCoilBankInfo in between duplicates them.
                        this.mCoilCtxs[ctx.lv].Add(ctx);
                    }
                }
                JArray lvArray = JArray.Parse(resp["lv"].ToString());
                for (int j = 0; j < lvArray.Count; j++)
                {
                    // Levels fill from slot 0 upward, and a reply with more than 4 entries throws.
                    this.mPrizeLv[j] = int.Parse(lvArray[j].ToString());
                }
                JArray flagArray = JArray.Parse(resp["flag"].ToString());
                // Starts at 1, so slot 0 of the claim flags keeps whatever value it had before.
                for (int k = 1; k < flagArray.Count; k++)
                {
                    this.mGetPrizeFlag[k] = int.Parse(flagArray[k].ToString());
                }
                this.mInitFlag = true;
            }
            // The callback gets the raw reply whether or not the result was 2, and mInitFlag stays
            // false on failure.
            if (cb != null)
            {
                cb(resp);
            }
        }, false);
    }

    public void OnAskCoilBankLvUp(ECoilBankLv lv, Action<JObject> cb)
    {
        CSAskCoilBankLevUp data_obj = new CSAskCoilBankLevUp();
        data_obj.lv = ((int) lv);
        UnityHttpHelper.InStance().Post(data_obj, 0x2710, delegate (JObject resp) {
            int result = (int) resp["result"];
            if (result == 2)
            {
                int gold = int.Parse(resp["gold"].ToString());
                int gem = int.Parse(resp["gem"].ToString());
                int type = int.Parse(resp["type"].ToString());
                int newLv = int.Parse(resp["lv"].ToString());
                // Gem and gold replace the player's totals outright, so the server sends new
                // balances rather than amounts spent.
                Singleton<PlayerHelper>.InStance().SetGem(gem);
                Singleton<PlayerHelper>.InStance().SetMoney(gold);
                // The slot is chosen by the reply's type field, not by the lv that was sent.
                this.mPrizeLv[type] = newLv;
            }
            if (cb != null)
            {
                cb(resp);
            }
        });
    }

    public void OnAskCoilBankPrize(ECoilBankLv lv, Action<JObject> cb)
    {
        CSAskCoilBankPrize data_obj = new CSAskCoilBankPrize();
        data_obj.lv = ((int) lv);
        UnityHttpHelper.InStance().Post(data_obj, 0x2710, delegate (JObject resp) {
            int result = (int) resp["result"];
            if (result == 2)
            {
                int money = (int) resp["money"];
                int gems = (int) resp["gems"];
                Singleton<PlayerHelper>.InStance().SetMoney(money);
                Singleton<PlayerHelper>.InStance().SetGem(gems);
                // Marks the requested tier as claimed; money and gems again overwrite the player's
                // totals.
                this.mGetPrizeFlag[(int) lv] = 1;
            }
            if (cb != null)
            {
                cb(resp);
            }
        });
    }

    public void OnEventMissionFinish(int param, int val)
    {
        // The event's second argument is treated as a score; any grade below S returns without
        // recounting.
        int score = val;
        EMissionEvaLV slv = Common.MissionEvaLvByScore(score);
        if (slv < EMissionEvaLV.EMISSIONEVA_LV_S)
        {
            return;
        }
        this.InitializeCoilBankContent();
    }

    private void InitializeCoilBankContent()
    {
        // Counts are zeroed and rebuilt from the whole mission map each time, so repeated events
        // do not accumulate. For example, missions graded S, SS and SSS give slots 1, 2 and 3 the
        // values 3, 2 and 1.
        if (this.mMissionStatus != null)
        {
            for (int i = 0; i < this.mMissionStatus.Length; i++)
            {
                this.mMissionStatus[i] = 0;
            }
        }
        EMissionEvaLV evaLv = EMissionEvaLV.EMISSIONEVA_LV_NONE;
        Dictionary<int, MissionStatus> map = Singleton<PlayerMissionHelper>.InStance().mMapMissionStatus;
        foreach (KeyValuePair<int, MissionStatus> current in map)
        {
            evaLv = Common.MissionEvaLvByScore(current.Value.score);
            if (evaLv >= EMissionEvaLV.EMISSIONEVA_LV_S)
            {
                // Grades at or above S other than these three cases add nothing.
                switch (evaLv)
                {
                    case EMissionEvaLV.EMISSIONEVA_LV_S:
                        this.mMissionStatus[1]++;
                        break;

                    case EMissionEvaLV.EMISSIONEVA_LV_SS:
                        this.mMissionStatus[1]++;
                        this.mMissionStatus[2]++;
                        break;

                    case EMissionEvaLV.EMISSIONEVA_LV_SSS:
                        this.mMissionStatus[1]++;
                        this.mMissionStatus[2]++;
                        this.mMissionStatus[3]++;
                        break;
                }
            }
        }
    }

    public enum ECoilBankLv
    {
        ECOILBANKLV_S = 1,
        ECOILBANKLV_SS = 2,
        ECOILBANKLV_SSS = 3,
        ECOILBANKLV_MAX = 4
    }

    public class CoilBankCtx
    {
        /// <summary>
        /// Selects which of the four lists the row lands in, so it must be 0 to 3.
        /// </summary>
        public int lv;
        /// <summary>
        /// Compared against the session argument of FindCoilBankCtx.
        /// </summary>
        public int plev;
        public int minv;
        public int maxv;
        public int prize;
        public int lvtp;
        public int lvnum;
    }
}
