/*
 * Keeps client-side state and makes server calls for several game features: a daily activity
 * tally, an event dispatcher, group buying, a heart arena match flow, an investment offer and
 * localized text lookup. EnlivenHelper loads its option and prize tables from the local SQLite
 * database in Start and takes server progress in InitializeEnlivenContent. It then has
 * EnlivenMonitor subscribe handlers on GameEventDispatcher, which other features such as
 * HeartArenaHelper fire. Each server call here treats result 2 as success, updates singleton state
 * and PlayerHelper on success, and then hands the raw response to the optional callback whatever
 * the result. GameEventDispatcher.Start must run before any handler is registered or fired.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

//活跃度管理
public class EnlivenHelper : Singleton<EnlivenHelper>{

    /// <summary>
    /// Total activity points; set from the server and raised locally by EnlivenMonitor each time an
    /// option reaches its target.
    /// </summary>
    public int              mEnlivenValue;
    /// <summary>
    /// Prize state exactly as the server sends it in "prize"; it is stored and replaced, never
    /// interpreted here.
    /// </summary>
    public int              mPrizeFlag;
    /// <summary>
    /// Progress count per activity option, indexed by option index (0..11); EnlivenMonitor caps
    /// each entry at that option's num.
    /// </summary>
    public int[]            mEnliveStatus;
    /// <summary>
    /// Prize rows in table read order; OnAskEnlivenPrize uses the prize id as a list index, so that
    /// order must match the ids.
    /// </summary>
    public List<EnlivePrize>mEnlivenPrizes;
    /// <summary>
    /// Option rows stored at their own indx, so slots whose index is missing from the table stay
    /// null.
    /// </summary>
    public EnliveOptions[]  mEnliveOptions;

    public EnlivenHelper()
    {

    }
	/// <summary>
	/// Must run before InitializeEnlivenContent, and again after Clear, because Clear nulls the
	/// arrays that code writes into.
	/// </summary>
	public void Start(){
        // Fixed at 12 slots; any table or server index of 12 or more throws
        // IndexOutOfRangeException here and in the monitor.
        mEnliveStatus       = new int[12];
        mEnlivenPrizes      = new List<EnlivePrize>();
        mEnliveOptions      = new EnliveOptions[12];

        //填充成就奖励表
        SqliteHelper tleDB = Singleton<DBHelper>.InStance().GetTleDBHelper();
        Mono.Data.Sqlite.SqliteDataReader reader = tleDB.ReadTable("enliven_prizes");
        // On a read failure the method returns early, leaving the prize list empty and every
        // option slot null.
        if (null == reader)
        {
            DebugLogManager.Log("初始化活跃度奖励数据配置表失败");
            return;
        }

        EnlivePrize cprize = null;
        string strPrize = string.Empty;
        while (reader.Read())
        {
            cprize = new EnlivePrize();

            cprize.id       = reader.GetInt32(0);
            cprize.point    = reader.GetInt32(1);
            strPrize        = reader.GetString(2);

            // Prize text is a flat comma list of typed groups, read left to right; empty entries
            // from doubled commas are dropped.
            string[] strs    = strPrize.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            int i = 0;
            while (i < strs.Length)
            {
                ItemDesc itemsc = new ItemDesc();
                // The type token decides the group length. Material and attire take three tokens
                // (type, param, num); money, gem and power take two (type, num). For example
                // "1,5,2" would read as one three-token group only if 1 is a material or attire
                // type.
                switch ((EGameItemType)System.Convert.ToInt32(strs[i]))
                {
                    case EGameItemType.EITEM_TYPE_MATERIAL:
                    case EGameItemType.EITEM_TYPE_ATTIRE:
                        {
                            itemsc.type = System.Convert.ToInt32(strs[i]);
                            i++;
                            int param = System.Convert.ToInt32(strs[i]);
                            i++;
                            int num = System.Convert.ToInt32(strs[i]);
                            i++;
                            // For these types the item's param and count both go into FillParam.
                            itemsc.FillParam(param, num);
                        }
                        break;

                    case EGameItemType.EITEM_TYPE_MONEY:
                    case EGameItemType.EITEM_TYPE_GEM:
                    case EGameItemType.EITEM_TYPE_POWER:
                        {
                            itemsc.type     = System.Convert.ToInt32(strs[i]);
                            i++;
                            int num         = System.Convert.ToInt32(strs[i]);
                            i++;
                            // Single-value types carry only an amount, so it fills the first slot
                            // and the second is zero.
                            itemsc.FillParam(num, 0);
                        }
                        break;
                    default:
                        DebugLogManager.Log("未知的成就奖励类型");
                        // Moves one token forward so the loop still ends; the ItemDesc built for
                        // this token is still added below with only its defaults.
                        i++;
                        break;
                }

                cprize.prizes.Add(itemsc);
            }

            mEnlivenPrizes.Add(cprize);
        }

        reader.Dispose();

        //填充成就奖励内容
        reader = tleDB.ReadTable("enliven_options");
        if (null == reader)
        {
            DebugLogManager.Log("初始化活跃度关注数据选项数据配置表失败");
            return;
        }

        EnliveOptions cOpiton = null;
        while (reader.Read())
        {
            cOpiton     = new EnliveOptions();

            cOpiton.indx    = reader.GetInt32(0);
            cOpiton.num     = reader.GetInt32(1);
            cOpiton.enli    = reader.GetInt32(2);

            // Places the option at its own index rather than in read order, so Initialize can look
            // options up by index.
            mEnliveOptions[cOpiton.indx] = cOpiton;
        }

        reader.Dispose();
	}
    //清空
    public void Clear()
    {
        // After this, Start must run again before any other member touches these arrays, or they
        // throw NullReferenceException.
        mEnliveStatus       = null;
        mEnlivenPrizes      = null;
        mEnliveOptions      = null;
    }
    //初始化活跃度界面数据
    public void InitializeEnlivenContent(JToken resp)
    {
        // Server totals replace local values outright; nothing here is merged with earlier local
        // counts.
        mEnlivenValue   = (int)resp["val"];
        mPrizeFlag      = (int)resp["prize"];

        // Copies the status entries in order; more than 12 entries would run past the array.
        JArray jAry = JArray.Parse(resp["status"].ToString());
        for (int i = 0; i < jAry.Count; i++)
        {
            mEnliveStatus[i] = (int)jAry[i];
        }

        //初始化活跃监控系统
        Singleton<EnlivenMonitor>.InStance().Initialize();
    }
    //领取活跃度奖励
    public void OnAskEnlivenPrize(int id, System.Action<JObject>cb)
    {
        CSAskEnlivenPrize param = new CSAskEnlivenPrize();
        param.prize             = id;
        
        // The id is sent as the prize to claim; only a result of 2 changes local state.
        UnityHttpHelper.InStance().Post(param, 10000, (JObject resp)=>{

            int result          = (int)resp["result"];
            if (result == 2) {

                // The server's new prize state replaces the local one instead of setting a bit
                // here.
                mPrizeFlag      = (int)resp["prize"];
                
                //更新道具
                ItemDesc desc   = new ItemDesc();
                // Each returned entry's type and param go to PlayerHelper.AddItem through the
                // ItemDesc created above.
                JArray jprizes  = JArray.Parse(resp["prizes"].ToString());
                
                for (int i = 0; i < jprizes.Count; i++)
                {
                    desc.type   = (int)jprizes[i]["type"];
                    desc.param  = (int)jprizes[i]["param"];
                    
                    Singleton<PlayerHelper>.InStance().AddItem(desc);
                }

                // The id doubles as an index into the table-ordered prize list; out-of-range ids
                // skip the statistics.
                if (id < mEnlivenPrizes.Count)
                {
                    EnlivePrize cprize  = mEnlivenPrizes[id];
                    //统计奖励了多少活动值
                    if(cprize.point == 30){
                        StatAgent.onEvent(((int)EStatEventId.ESTATID_ENLIVEN_PRIZED_30).ToString());
                    }
                    else if(cprize.point == 60){
                        StatAgent.onEvent(((int)EStatEventId.ESTATID_ENLIVEN_PRIZED_60).ToString());
                    }
                    else if(cprize.point == 100){
                        StatAgent.onEvent(((int)EStatEventId.ESTATID_ENLIVEN_PRIZED_100).ToString());
                    }
                }

            }

            if (null != cb)
            {
                cb(resp);
            }
        });
    }
}


//活跃度监控
public class EnlivenMonitor : Singleton<EnlivenMonitor>{
    
    public EnlivenMonitor()
    {

    }
    /// <summary>
    /// Subscribes one handler for each loaded option that is still below its target, so finished
    /// options cost nothing per event. Each call adds subscriptions again, so calling it twice
    /// without GameEventDispatcher.Clear makes each event count twice.
    /// </summary>
    public void Initialize()
    {
        for (int i = 0; i < Singleton<EnlivenHelper>.InStance().mEnliveOptions.Length; i++)
        {
            // Null slots are indices that were missing from the options table.
            if (null == Singleton<EnlivenHelper>.InStance().mEnliveOptions[i])
            {
                continue;
            }
            
            int indx = Singleton<EnlivenHelper>.InStance().mEnliveOptions[i].indx;
            
            // Reads both arrays at the option's own index; with Start's placement that index is
            // the same as i.
            if (Singleton<EnlivenHelper>.InStance().mEnliveStatus[indx] >= Singleton<EnlivenHelper>.InStance().mEnliveOptions[indx].num)
            {
                continue;
            }

            switch ((EEnlivenCensusIndx)indx) 
            {
                // This index and MAPMISSION_SEVA below both listen to the map mission finish
                // event, so one finished mission can advance both counters.
                case EEnlivenCensusIndx.EENLIVENCENSUS_MAPMISSION_FINISH:
                    {
                        Singleton<GameEventDispatcher>.InStance().RegisterEvent(
                            EGameActionDefine.EACTION_EVENT_MAPMISSION_FINISH,
                            OnActionFinishMapMission);

                    }
                    break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_CLOTHMAKE:
                    {
                        Singleton<GameEventDispatcher>.InStance().RegisterEvent(
                            EGameActionDefine.EACTION_EVENT_CLOTHEMAKE_COMPLETE,
                            OnActionClothMake);

                    }
                    break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_CHALLEAGELADIES:
                    {
                        Singleton<GameEventDispatcher>.InStance().RegisterEvent(
                            EGameActionDefine.EACTION_EVENT_CHALLEAGE_COMPLETE,
                            OnActionChalleageLadies);
                    }
                    break;
                // These two indices subscribe to nothing here, so their progress only changes if
                // something calls their handlers directly.
                case EEnlivenCensusIndx.EENLIVENCENSUS_BUSINESSSTREETEXPLOR:
                    break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_CLOTHSALENUM:
                    break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_DSALEMISSION_FINISH:
                    {
                        Singleton<GameEventDispatcher>.InStance().RegisterEvent(
                            EGameActionDefine.EACTION_EVENT_DAILYSALEMISSION_COMPLETE,
                            OnActionDailySaleMissionFinish);
                    }
                    break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_ORDERMISSION_FINISH:
                    {
                        Singleton<GameEventDispatcher>.InStance().RegisterEvent(
                            EGameActionDefine.EACTION_EVENT_ORDERMISSION_COMPLETE,
                            OnActionOrderMissionFinish);
                    }
                    break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_SHARE:
                    {
                        Singleton<GameEventDispatcher>.InStance().RegisterEvent(
                            EGameActionDefine.EACTION_EVENT_SHARE_COMPLETE,
                            OnActionPlatfromShare);
                    }
                    break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_MAGICROOM_HAEXE:
                    {
                        Singleton<GameEventDispatcher>.InStance().RegisterEvent(
                            EGameActionDefine.EACTION_EVENT_MAGICROOM_HACOMPLETE,
                            OnActionMagicRoomHaExe);
                    }
                    break;
                // The heart arena index counts joining, not winning: it listens to the join event
                // that HeartArenaHelper fires after a successful join.
                case EEnlivenCensusIndx.EENLIVENCENSUS_HEARTARENA_FINISH:
                    {
                        Singleton<GameEventDispatcher>.InStance().RegisterEvent(
                            EGameActionDefine.EACTION_EVENT_HEARTARENA_JOIN,
                            OnActionFinishHeartArena);
                    } 
                    break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_DAILYEXCHANGE_FINISH:
                    {
                        Singleton<GameEventDispatcher>.InStance().RegisterEvent(
                            EGameActionDefine.EACTION_DAILYEXCHANGE_COMPLETE,
                            OnActionDailyExchangeTiems);
                    }
                    break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_MAPMISSION_SEVA:
                    {
                        Singleton<GameEventDispatcher>.InStance().RegisterEvent(
                            EGameActionDefine.EACTION_EVENT_MAPMISSION_FINISH,
                            OnActionMissionSEva);
                    }
                    break;
                default:
                    // Unknown indices are only logged; no handler is registered for them.
                    DebugLogManager.Log("错误的活跃度监控数据类型."+indx);
                    break;
            }
        }
    }
    //当活跃度状态变化时候触发
    public void OnEnlivenStatusChanged(int param, int val)
    {
        // Handlers stay subscribed after an option completes; this check is what stops further
        // counting and the change event.
        if (Singleton<EnlivenHelper>.InStance().mEnliveStatus[param] >= Singleton<EnlivenHelper>.InStance().mEnliveOptions[param].num)
        {
            return;
        }

        Singleton<EnlivenHelper>.InStance().mEnliveStatus[param] += val;

        if (Singleton<EnlivenHelper>.InStance().mEnliveStatus[param] >= Singleton<EnlivenHelper>.InStance().mEnliveOptions[param].num)
        {
            // Clamping keeps progress from exceeding the target, so the display and the check
            // above stay consistent.
            Singleton<EnlivenHelper>.InStance().mEnliveStatus[param]    = Singleton<EnlivenHelper>.InStance().mEnliveOptions[param].num;
            Singleton<EnlivenHelper>.InStance().mEnlivenValue           += Singleton<EnlivenHelper>.InStance().mEnliveOptions[param].enli;    

            // Analytics fire only on the call that completes an option; indices 2, 3, 4 and 10
            // send no event.
            switch((EEnlivenCensusIndx)param)
            { 
                case EEnlivenCensusIndx.EENLIVENCENSUS_MAPMISSION_FINISH:
                    StatAgent.onEvent(((int)EStatEventId.ESTATID_ENLIVEN_MAPMISSION_FINISH).ToString());
                break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_CLOTHMAKE:
                    StatAgent.onEvent(((int)EStatEventId.ESTATID_ENLIVEN_CLOTHMAKE).ToString());
                break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_CHALLEAGELADIES:
                break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_BUSINESSSTREETEXPLOR:
                break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_CLOTHSALENUM:
                break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_DSALEMISSION_FINISH:
                    StatAgent.onEvent(((int)EStatEventId.ESTATID_ENLIVEN_DSALEMISSION_FINISH).ToString());
                break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_ORDERMISSION_FINISH:
                    StatAgent.onEvent(((int)EStatEventId.ESTATID_ENLIVEN_ORDERMISSION_FINISH).ToString());
                break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_SHARE:
                    StatAgent.onEvent(((int)EStatEventId.ESTATID_ENLIVEN_SHARE).ToString());
                break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_MAGICROOM_HAEXE:
                    StatAgent.onEvent(((int)EStatEventId.ESTATID_ENLIVEN_MAGICROOM_HAEXE).ToString());
                break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_HEARTARENA_FINISH:
                    StatAgent.onEvent(((int)EStatEventId.ESTATID_ENLIVEN_HEARTARENA_FINISH).ToString());
                break;
                case EEnlivenCensusIndx.EENLIVENCENSUS_MAPMISSION_SEVA:
                    StatAgent.onEvent(((int)EStatEventId.ESTATID_ENLIVEN_MAPMISSION_SEVA).ToString());
                break;
                default:
                break;
            }
        }

        // Fired on every accepted increment, not only on completion, with the clamped progress as
        // val.
        Singleton<GameEventDispatcher>.InStance().OnActiveEvent(
            EGameActionDefine.EACTION_ENLIVEN_STATUSCHANGED,
            param,
            Singleton<EnlivenHelper>.InStance().mEnliveStatus[param]);
    }
    //完爆地图任务触发
    public void OnActionFinishMapMission(int param, int val)
    {
        // Each handler passes a fixed index that must equal the census index Initialize switched
        // on when it registered this handler.
        OnEnlivenStatusChanged(0, 1);
    }
    //服装制作触发
    public void OnActionClothMake(int param, int val)
    {
        OnEnlivenStatusChanged(1, 1);
    }
    //接待贵族顾客
    public void OnActionChalleageLadies(int param, int val)
    {
        OnEnlivenStatusChanged(2, 1);
    }
    //展览活动任务
    public void OnActionBStreetExplor(int param, int val)
    {
        // This handler and the clothing sale one below add the event's val instead of 1, so one
        // event can advance several steps.
        OnEnlivenStatusChanged(3, val);
    }
    //大街销售服装[销售数量达到一定数量]
    public void OnActionClothSale(int param, int val)
    {
        OnEnlivenStatusChanged(4, val);
    }
    //完成一次日常任务
    public void OnActionDailySaleMissionFinish(int param, int val)
    {
        OnEnlivenStatusChanged(5, 1);
    }
    //完成一次订单任务
    public void OnActionOrderMissionFinish(int param, int val)
    {
        OnEnlivenStatusChanged(6, 1);
    }
    //玩家分享
    public void OnActionPlatfromShare(int param, int val)
    {
        OnEnlivenStatusChanged(7, 1);
    }
    //奇怪魔法屋 ha 完成一次
    public void OnActionMagicRoomHaExe(int param, int val)
    {
        OnEnlivenStatusChanged(8, 1);
    }
    //参加一次心跳竞技活动
    public void OnActionFinishHeartArena(int param, int val)
    {
        OnEnlivenStatusChanged(9, 1);
    }
    //兑换一次物品
    public void OnActionDailyExchangeTiems(int param, int val)
    {
        OnEnlivenStatusChanged(10, 1);
    }
    //完成一次评分大于等于5的急速任务
    public void OnActionMissionSEva(int param, int val)
    {
        // val carries the mission score here; only an evaluation level of S or above counts toward
        // index 11.
        if (Common.MissionEvaLvByScore(val) < EMissionEvaLV.EMISSIONEVA_LV_S)
        {
            return;
        }

        OnEnlivenStatusChanged(11, 1);
    }
}

//玩家活动分发系统
public class GameEventDispatcher : Singleton<GameEventDispatcher>
{

    /// <summary>
    /// Every handler gets the same two ints; what they mean depends on the event that fired.
    /// </summary>
    public delegate void EventProtoType(int param,int val);

    /// <summary>
    /// One multicast delegate per event, indexed by the event's enum value; null means no
    /// subscribers.
    /// </summary>
    private EventProtoType[] funEventDelegates;

    public GameEventDispatcher()
    {

    }
    //添加事件
    public void RegisterEvent(EGameActionDefine ev, EventProtoType fun)
    {
        // Adding the same handler twice makes it run twice per event; each RegisterEvent needs a
        // matching UnRegisterEvent.
        funEventDelegates[(int)ev] += fun;
    }
    //删除事件
    public void UnRegisterEvent(EGameActionDefine ev, EventProtoType fun)
    {
        // Removes one occurrence of the handler; removing the last one sets the slot back to null.
        funEventDelegates[(int)ev] -= fun;
    }
    //触发事件
    public void OnActiveEvent(EGameActionDefine ev,int param,int val)
    {
        // Invoking a null delegate would throw, so events with no subscribers return quietly.
        if (null == funEventDelegates[(int)ev])
        {
            return;
        }

        funEventDelegates[(int)ev](param, val);
    }
    public void Start()
    {
        // Sized to 31, so every EGameActionDefine value used with this dispatcher must be below
        // 31. Calling Start again throws away all existing subscriptions.
        funEventDelegates = new EventProtoType[31];
    }
    /// <summary>
    /// Drops every subscription but keeps the array, so registering may continue without calling
    /// Start again.
    /// </summary>
    public void Clear()
    {
        if (null == funEventDelegates)
        {
            return;
        }

        for (int i = 0; i < funEventDelegates.Length; i++)
        {
            funEventDelegates[i] = null;
        }
    }
}

public class GroupBuyHelper : Singleton<GroupBuyHelper>{
    
    /// <summary>
    /// Replaced as a whole by each successful content request; a failed request leaves the previous
    /// lists in place.
    /// </summary>
    public List<GroupGoods> mGoods          = new List<GroupGoods>();
    /// <summary>
    /// Ids of goods already bought, filled from the server and appended to locally after each
    /// successful purchase.
    /// </summary>
    public List<int>        mBuyRecord      = new List<int>();

    public GroupBuyHelper()
    {

    }
    
    //请求团购内容
    public void OnAskGroupBuyContent(System.Action<JObject> cb)
    {
        CSAskBeautyGroupContent param   = new CSAskBeautyGroupContent();
        UnityHttpHelper.InStance().Post(param, 10000, (JObject resp)=>{

            int result                  = (int)resp["result"];
            if (result == 2)
            {
                // Both lists are cleared only on success, right before they are refilled, so a
                // failed request never leaves them empty.
                mGoods.Clear();
                mBuyRecord.Clear();
                //填充物品
                GroupGoods cgkgoods     = null;
                JArray jakgoods         = JArray.Parse(resp["goods"].ToString());
                for (int i = 0; i < jakgoods.Count; i++)
                {
                    cgkgoods            = new GroupGoods();
                    cgkgoods.id         = (int)jakgoods[i]["id"];
                    cgkgoods.region     = (int)jakgoods[i]["region"];
                    cgkgoods.type       = (int)jakgoods[i]["type"];
                    cgkgoods.item       = (int)jakgoods[i]["item"];
                    cgkgoods.num        = (int)jakgoods[i]["num"];
                    cgkgoods.refer      = (int)jakgoods[i]["refer"];
                    cgkgoods.ctype      = (int)jakgoods[i]["ctype"];
                    cgkgoods.price      = (int)jakgoods[i]["price"];
                    cgkgoods.cost       = (int)jakgoods[i]["cost"];
                    mGoods.Add(cgkgoods);
                }

                //填充购买记录
                JArray jaReocrd         = JArray.Parse(resp["record"].ToString());
                for (int i = 0; i < jaReocrd.Count; i++)
                {
                    int buyid           = (int)jaReocrd[i];
                    mBuyRecord.Add(buyid);
                }

            }

            if (null != cb)
            {
                cb(resp);
            }
		});
    }
    //购买团购物品
    public void OnAskBuyGroupBuyItem(int id, System.Action<JObject> cb)
    {
        CSAskBeautyGroupBuy param   = new CSAskBeautyGroupBuy();
        param.id                    = id;
        UnityHttpHelper.InStance().Post(param, 10000, (JObject resp)=>{

            int result              = (int)resp["result"];
            if (result == 2)
            {
                //获得物品
                ItemDesc item       = new ItemDesc();
                item.type           = (int)resp["item"]["type"];
                item.param          = (int)resp["item"]["param"];

                // The server sends absolute gem and gold balances, which replace local ones rather
                // than being subtracted.
                int gems            = (int)resp["gem"];
                int money           = (int)resp["gold"];
                
                // Recorded locally so the buy state is up to date before the content is fetched
                // again.
                mBuyRecord.Add(id);

                Singleton<PlayerHelper>.InStance().SetGem(gems);
                Singleton<PlayerHelper>.InStance().SetMoney(money);
                Singleton<PlayerHelper>.InStance().AddItem(item);
                
            }

		    if (null != cb)
		    {
                cb(resp);
		    } 
		});
    }
}

///心跳赛管理类
class HeartArenaHelper : Singleton<HeartArenaHelper>{

    /// <summary>
    /// Token for the current arena run; the prize refresh, search, score, prize and again requests
    /// all send it.
    /// </summary>
    public  string      mArenaToken     = string.Empty;
    /// <summary>
    /// Set by a successful search and cleared by a successful match result, so it names only the
    /// match in progress.
    /// </summary>
    public  string      mMatchID        = string.Empty;
    /// <summary>
    /// Win count for the current run; the prize claim sends it as the score and the again cost is
    /// computed from it.
    /// </summary>
    public  int         mWins           = 0;
    public  bool        mDead           = false;
    public List<int>    mPrizeGem       = new List<int>();
    public List<int>    mPrizeCloth     = new List<int>();

    /// <summary>
    /// Ticket price fields from the server; the join response also updates mFreeCount.
    /// </summary>
    public  int         mTicketType     = 0;
    public  int         mTicketCost     = 0;
    public  int         mFreeCount      = 0;

	public HeartArenaHelper ()
	{	
	}

    //清空临时数据
    public void Clear()
    {
        mArenaToken = string.Empty;
        mMatchID    = string.Empty;

        mPrizeCloth.Clear();
        mPrizeGem.Clear();

        mWins       = 0;
        mDead       = false;
    }
    
    //初始化门票信息
    public void InitializeHeartTicketInfo(JToken resp)
    {
        if (resp == null)
        {
            DebugLogManager.Log("心跳门票初始化内容为空");
            return;
        }

        // Values are parsed from their text form, so numbers sent as strings are accepted as well;
        // a missing key throws before the flag is set.
        mTicketType     = int.Parse(resp["type"].ToString());
        mTicketCost     = int.Parse(resp["cost"].ToString());
        mFreeCount      = int.Parse(resp["freeCount"].ToString());
        // Set only after all three fields parsed, and left unchanged when resp is null.
        CommonData.bGet1v1TicketInfo = true;
    }
    //请求心跳赛门票信息
    public void OnAskHeartMatchTicketInfo(System.Action<JObject>cb)
    {
        CSAskHeartArenaMatchInfo param  = new CSAskHeartArenaMatchInfo();
        // Ticket data sits under "ctx" in the response, not at the top level.
        UnityHttpHelper.InStance().PostLit(param, 10000, (JObject resp)=>{

            int result                  = (int)resp["result"];
            if (result == 2)
            {
                InitializeHeartTicketInfo(resp["ctx"]);
            }
            
            if (null != cb)
            {
                cb(resp);
            }
		}, false);
    }
    //请求参加心跳赛
    public void OnAskJoinHeartArena(System.Action<JObject>cb)
    {
        // Run order: join, then search, commit score and match result for each match, then prize
        // or again, with prize refresh optional while the run is open.
        CSAskJoinHeartMatch param   = new CSAskJoinHeartMatch();
        param.uid                   = Singleton<PlayerHelper>.InStance().mUID;

        // Clears old run data before the request, so a failed join still leaves no token, no wins
        // and empty prize lists.
        Clear();

        UnityHttpHelper.InStance().Post(param, 10000, (JObject resp)=>{

            int result                  = (int)resp["result"];
            if (result == 2)
            {
                mArenaToken             = (string)resp["token"];
                int costtype            = (int)resp["type"];
                int cost                = (int)resp["cost"];

                //更新货币
                if (costtype == 1)
                {
                    Singleton<PlayerHelper>.InStance().SetMoney(Singleton<PlayerHelper>.InStance().GetMoney() - cost);
                }
                else if(costtype == 2)
                {
                    Singleton<PlayerHelper>.InStance().SetGem(Singleton<PlayerHelper>.InStance().GetGem() -cost);
                }
                else if(costtype == 3)
                {
                    Singleton<PlayerHelper>.InStance().AddMaterialToDepot(76,-cost);
                }

                mFreeCount              = (int)resp["freeCount"];
                
                //填充奖励物品
                int gemid               = 0;
                JArray jagem            = JArray.Parse(resp["gems"].ToString());
                for (int i = 0; i < jagem.Count; i++)
                {
                    gemid               = (int)jagem[i];
                    mPrizeGem.Add(gemid);
                }

                int clothid             = 0;
                JArray jacloth          = JArray.Parse(resp["cloth"].ToString());
                for (int i = 0; i < jacloth.Count; i++)
                {
                    clothid             = (int)jacloth[i];
                    mPrizeCloth.Add(clothid);
                }

                // This join event is what EnlivenMonitor's heart arena handler listens to, so a
                // successful join advances that activity count.
                Singleton<GameEventDispatcher>.InStance().OnActiveEvent(
                    EGameActionDefine.EACTION_EVENT_HEARTARENA_JOIN,
                    0,
                    0);
            }

            if (null != cb)
            {
                cb(resp);
            }
		});
    }
    //刷新经济性奖励
    public void OnAskUpdateHeartPrize(System.Action<JObject>cb)
    {
        CSAskHeartArenaNewPrize param   = new CSAskHeartArenaNewPrize();
        param.uid                       = Singleton<PlayerHelper>.InStance().mUID;
        param.token                     = mArenaToken;

        UnityHttpHelper.InStance().Post(param, 10000, (JObject resp)=>{

            int result                  = (int)resp["result"];
            if (result == 2)
            {
                //更新货币
                int rgems               = (int)resp["rgems"];
                // rgems is an absolute balance after the refresh, so it replaces the local gem
                // count.
                Singleton<PlayerHelper>.InStance().SetGem(rgems);

                // The prize lists are replaced only on success; a failed refresh keeps the old
                // offer.
                mPrizeGem.Clear();
                mPrizeCloth.Clear();

                //填充奖励物品
                int gemid               = 0;
                JArray jagem            = JArray.Parse(resp["gems"].ToString());
                for (int i = 0; i < jagem.Count; i++)
                {
                    gemid               = (int)jagem[i];
                    mPrizeGem.Add(gemid);
                }

                int clothid             = 0;
                JArray jacloth          = JArray.Parse(resp["cloth"].ToString());
                for (int i = 0; i < jacloth.Count; i++)
                {
                    clothid             = (int)jacloth[i];
                    mPrizeCloth.Add(clothid);
                }
            }

            if (null != cb)
            {
                cb(resp);
            }
		});
    }
    //查找匹配玩家
    public void OnAskSearchHeartMatch(int nTime,System.Action<JObject>cb)
    {
        CSAskSearchHeartMatch param = new CSAskSearchHeartMatch();
        param.uid                   = Singleton<PlayerHelper>.InStance().mUID;
        param.token                 = mArenaToken;
        param.time                  = nTime;

        //需要保证长连接完成
        UnityHttpHelper.InStance().PostLit(param, 10000, (JObject resp)=>{

            int result                  = (int)resp["result"];
            if (result == 2)
            {
                // The match id is kept for the score commit and result requests that follow.
                mMatchID                = (string)resp["match"];
            }

            if (null != cb)
            {
                cb(resp);
            }
		}, false);
    }
    //提交玩家分数
    public void OnAskCommitMatchScore(int themeid, string avts,System.Action<JObject>cb)
    {
        CSAskCommitHeartMatchScore param = new CSAskCommitHeartMatchScore();
        param.uid                       = Singleton<PlayerHelper>.InStance().mUID;
        param.token                     = mArenaToken;
        param.match                     = mMatchID;
        param.avt                       = avts;
        param.themeid                   = themeid;

        UnityHttpHelper.InStance().PostLit(param, 10000, (JObject resp)=>{

            int result                  = (int)resp["result"];
            // Success changes no local state; the callback alone decides what follows.
            if (result == 2)
            {
                
            }

            if (null != cb)
            {
                cb(resp);
            }
		}, false);
    }
    //提交比赛结果
    public void OnAskMatchResult(System.Action<JObject>cb)
    {
        CSAskHeartArenaMatchResult param = new CSAskHeartArenaMatchResult();
        param.uid                       = Singleton<PlayerHelper>.InStance().mUID;
        param.match                     = mMatchID;

        //需要保证升级协议的执行
        UnityHttpHelper.InStance().PostLit(param, 10000, (JObject resp) => {

            int result                  = (int)resp["result"];
            if (result == 2)
            {
                int succ                = (int)resp["succ"];
                
                if (succ == 0)
                {
                    mDead               = true;
                }
                else
                {
                    mWins++;

                    //填充货币
                    int money           = (int)resp["money"];
                    Singleton<PlayerHelper>.InStance().SetMoney(Singleton<PlayerHelper>.InStance().GetMoney() + money);

                }
                
                //删除比赛ID
                mMatchID                = string.Empty;
                
                //分发战胜消息(支持新的活跃度监控)
                Singleton<GameEventDispatcher>.InStance().OnActiveEvent(
                    EGameActionDefine.EACTION_EVENT_HEARTARENA_COMPLETE,
                    0,
                    0);
            }

            if (null != cb)
            {
                cb(resp);
            }
        }, false);
    }
    //领取奖励
    public void OnAskHeartArenaPrize(System.Action<JObject> cb)
    {
        CSAskGetHeartArenaPrize param   = new CSAskGetHeartArenaPrize();
        param.uid                       = Singleton<PlayerHelper>.InStance().mUID;
        param.token                     = mArenaToken;
        // The win count goes to the server as the score, so the claim has to come before Clear
        // resets mWins.
        param.score                     = mWins;

        UnityHttpHelper.InStance().Post(param, 10000, (JObject resp) => {

            int result                  = (int)resp["result"];
            if (result == 2)
            {
                int gems                = (int)resp["gems"];
                int cloth               = (int)resp["cloth"];
                
                //更新奖励
                if(gems != 0)Singleton<PlayerHelper>.InStance().SetGem(Singleton<PlayerHelper>.InStance().GetGem() + gems);
                if(cloth != 0)Singleton<PlayerHelper>.InStance().AddClothToDepot(cloth,1);
                
                //分发胜利数(支持活动)
                Singleton<GameEventDispatcher>.InStance().OnActiveEvent(
                    EGameActionDefine.EACTION_EVENT_HEARTARENA_GETPRIZE,
                    mWins,
                    0);
                
                //胜利后删除数据
                Clear();
            }

            if (null != cb)
            {
                cb(resp);
            }
        });
    }
    //再赛一场
    public void OnAskHeartArenaAgain(System.Action<JObject> cb)
    {
        // Checks the cost locally first; with too few gems it returns without posting and without
        // calling the callback.
        int need                        = Common.CalcHeartAgainGems(mWins);
        if (Singleton<PlayerHelper>.InStance().GetGem() < need)
        {
            DebugLogManager.Log("复活宝石不足");
            return;
        }

        CSAskHeartArenaAgain param      = new CSAskHeartArenaAgain();
        param.token                     = mArenaToken;
        param.uid                       = Singleton<PlayerHelper>.InStance().mUID;

        UnityHttpHelper.InStance().Post(param, 10000, (JObject resp) => {
            
            int result                  = (int)resp["result"];
            if (result == 2)
            {

                // The server's gem value is an absolute balance and replaces the local one.
                int gems                = (int)resp["gem"];
                Singleton<PlayerHelper>.InStance().SetGem(gems);

            }

            if (null != cb)
            {
                cb(resp);
            }
		});
    }
}

//神秘商人额控制系统
public class InvestContentHelper : Singleton<InvestContentHelper>{
    
    /// <summary>
    /// How many investments are done; it also indexes m_prizes for the next one.
    /// </summary>
    public int      m_time                  = 0;
    /// <summary>
    /// Five gem amounts, one per investment step; the entry at m_time is the amount the player must
    /// hold before the next investment.
    /// </summary>
    public int[]    m_prizes                = new int[5];
    
    public InvestContentHelper()
    {

    }
    public void Clear()
    {
        m_time = 0;
        for (int i = 0; i < m_prizes.Length; i++)
        {
            m_prizes[i] = 0;
        }
    }

    //请求投资内容
    public void OnAskInvestContent(System.Action<JObject>cb)
    {
        CSAskInvestContent param    = new CSAskInvestContent();
        UnityHttpHelper.InStance().Post(param, 10000, (JObject resp) => {

            int result = (int)resp["result"];
            if (result == 2)
            {
                m_time          = (int)resp["time"];
                // Reads exactly five entries; a shorter "prizes" array would throw inside the
                // callback.
                for (int i = 0; i < 5;i++)
                {
                    m_prizes[i] = (int)resp["prizes"][i];
                }
            }

            if (null != cb)
            {
                cb(resp);
            }
        });
    }
    //请求投资
    public void OnAskInvestExe(System.Action<JObject>cb)
    {
        // Returns without posting or calling the callback once all five steps are done or the
        // player has too few gems for the next one.
        if(m_time >= m_prizes.Length || Singleton<PlayerHelper>.InStance().GetGem() < m_prizes[m_time])
        {
            return;
        }

        CSAskInvestExe param        = new CSAskInvestExe();
        UnityHttpHelper.InStance().Post(param, 10000, (JObject resp) => {

            int result = (int)resp["result"];
            if (result == 2)
            {
                // The server's count replaces the local one instead of being incremented, so both
                // stay in step.
                m_time = (int)resp["times"];

                //更新钱币
                int gems = (int)resp["gems"];
                // The returned gems are added to the current balance rather than replacing it.
                Singleton<PlayerHelper>.InStance().SetGem(Singleton<PlayerHelper>.InStance().GetGem()+gems);
                // The analytics event is chosen by the new count; counts outside 1..5 send
                // nothing.
                switch(m_time)
                {
                case 1:
                    StatAgent.onEvent(((int)EStatEventId.ESTATID_INVEST_SUCC_ONE).ToString());
                    break;
                case 2:
                    StatAgent.onEvent(((int)EStatEventId.ESTATID_INVEST_SUCC_TWO).ToString());
                    break;
                case 3:
                    StatAgent.onEvent(((int)EStatEventId.ESTATID_INVEST_SUCC_THREE).ToString());
                    break;
                case 4:
                    StatAgent.onEvent(((int)EStatEventId.ESTATID_INVEST_SUCC_FOUR).ToString());
                    break;
                case 5:
                    StatAgent.onEvent(((int)EStatEventId.ESTATID_INVEST_SUCC_FIVE).ToString());
                    break;
                }
            }

            if (null != cb)
            {
                cb(resp);
            }
        });
    }
    
}

//语言管理
public partial class LanguageHelper : Singleton<LanguageHelper> {

    /// <summary>
    /// Starts as Chinese with column "CH", so SetLanguage(Chinese) returns early on a fresh
    /// instance and keeps that column.
    /// </summary>
    SystemLanguage nLangeuageConfig     = SystemLanguage.Chinese;
    string strLangColName               = "CH";
    /// <summary>
    /// Caches texts for the current language by id; it is cleared whenever the language changes.
    /// </summary>
    Dictionary<int,string> LanguageCache = new Dictionary<int,string>();

    public LanguageHelper()
    {

    }
    public void Start()
    {
        // Chinese and Simplified Chinese both map to Chinese, giving column "CH". Any other
        // unlisted system language passes ChineseSimplified, which falls to SetLanguage's default
        // branch and picks column "TW".
        switch(Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                SetLanguage(SystemLanguage.Chinese);
                break;
            case SystemLanguage.Korean:
                SetLanguage(SystemLanguage.Korean);
                break;
            case SystemLanguage.Japanese:
                SetLanguage(SystemLanguage.Japanese);
                break;
            default:
                SetLanguage(SystemLanguage.ChineseSimplified);
                break;
        }
    }

    public void Clear()
    {
        LanguageCache.Clear();
    }
    public void SetLanguage(SystemLanguage lang)
    {
        // Setting the current language again keeps the cache, so repeated calls cost nothing.
        if (nLangeuageConfig == lang)
        {
            return;
        }

        // Only Chinese, Korean and Japanese have their own columns; every other language reads
        // column "TW".
        nLangeuageConfig        = lang;
        switch(nLangeuageConfig)
        {
            case SystemLanguage.Chinese:
                strLangColName  = "CH";
                break;
            case SystemLanguage.Korean:
                strLangColName  = "KR";
                break;
            case SystemLanguage.Japanese:
                strLangColName  = "JP";
                break;
            default:
                strLangColName  = "TW";
                break;
        }
        
        // Cached texts belong to the old column, so they are dropped and reloaded from the new one
        // on demand.
        LanguageCache.Clear();
    }
    public string FindLanguage(int id)
    {
        // Id 0 returns null without a query.
        if (id == 0)
        {
            return null;
        }

        if(LanguageCache.ContainsKey(id))
        {
            return LanguageCache[id];
        }

        // The query reads one column of the language table, named after the current language, for
        // a row with this id.
        string sql = "SELECT "+strLangColName+" FROM language WHERE ID = " + id; 
        var reader = Singleton<DBHelper>.InStance().GetTleDBHelper().ExeQuery(sql);
        // A missing row returns null without caching, so each later lookup of that id queries
        // again.
        if (!reader.HasRows)
        {
            DebugLogManager.Log("无法查找到指定索引" + id + " 语言文本");
            return null;
        }
        reader.Read();
        // Only the first row is read; the text is cached before it is returned.
        LanguageCache[id]   = reader.GetString(0);
        reader.Dispose();
        
        return LanguageCache[id];
    }
}

/// <summary>
/// 福袋上下文
/// </summary>
public class ChestCtx
{
    public int id           = 0;    //宝箱ID
    public int start        = 0;    //开始时间
    public int end          = 0;    //结束时间
    public int val          = 0;    //活跃度
    public int flag         = 0;    //状态
    /// <summary>
    /// Created empty so callers can add prize items without a null check.
    /// </summary>
    public List<ItemDesc>prize = new List<ItemDesc>();
}
