/*
 * Client-side helpers that hold game state for achievements, timed activities, per-mission hint
 * texts, a prize-exchange event and clothing crafting, plus the analytics event codes and the
 * clothing template record. Each helper is a singleton reached through InStance(). Static rows
 * come from a local SQLite table via DBHelper, with language IDs resolved to text through
 * LanguageHelper. Server replies from UnityHttpHelper.Post update that state, and the raw reply is
 * then handed to the caller's callback. Order matters: AchieveHelper.Start must fill the templates
 * before InitializeAchieveInfo applies server progress and subscribes listeners, and
 * AttireMakeHelper.SetMakeRecipe must run before odds are adjusted or a make request is sent.
 */
using System.Collections.Generic;
using System;
using System.Data;
using Mono.Data.Sqlite;
using Newtonsoft.Json.Linq;

// 成就管理
public class AchieveHelper : Singleton<AchieveHelper>
{
	/// <summary>
	/// Achievement templates keyed by achievement ID. Start fills this from the local table, and
	/// the server-driven methods below only update entries already here.
	/// </summary>
	public Dictionary<int, Achieve> mAchieves = new Dictionary<int, Achieve>();
	
	public AchieveHelper()
	{
	}
	
	/// <summary>
	/// Returns null rather than throwing for an unknown ID, so callers must check the result.
	/// </summary>
	public Achieve FindAchieve(int id)
	{
		if (mAchieves.ContainsKey(id))
		{
			return mAchieves[id];
		}
		return null;
	}
	
	/// <summary>
	/// Must run after Start, since server records whose ID has no template are logged and skipped.
	/// Any parse or index error stops the rest of the update and is only logged by the catch below,
	/// so OnRegisterAchieve is then not reached.
	/// </summary>
	public void InitializeAchieveInfo(JToken resp)
	{
		try{
			int achieveID = 0;
			JArray infos = JArray.Parse(resp["infos"].ToString());
			
			for(int i=0;i<infos.Count;i++)
			{
				achieveID = (int)infos[i]["id"];
				Achieve achieve = AchieveHelper.InStance().FindAchieve(achieveID);
				if(achieve==null)
				{
					DebugLogManager.Log("无法查找到成就数据, id:"+achieveID);
					continue;
				}
				achieve.status.id = achieveID;
				achieve.status.prize = (int)infos[i]["prize"];
			}
			
			// Progress counters indexed by expectation type. A cens array longer than 44 entries,
			// or a template type of 44 or more, throws IndexOutOfRange, which the catch logs.
			// Types with no matching cens entry keep progress 0.
			int[] nprogress = new int[44];
			
			JArray cens = JArray.Parse(resp["cens"].ToString());
			for(int i=0;i<cens.Count;i++)
			{
				nprogress[i] = (int)cens[i];
			}
				
			foreach(KeyValuePair<int, Achieve> pair in mAchieves)
			{
                // Clamps progress to the target. For example, a counter of 12 against a target of
                // 10 stores 10, so the >= check in OnRegisterAchieve treats it as finished.
                pair.Value.nProgress = nprogress[pair.Value.nAchieveExpType];
                if (pair.Value.nProgress > pair.Value.nAchieveExpParam)
                {
                    pair.Value.nProgress = pair.Value.nAchieveExpParam;
                }
			}
			
			// Listeners are subscribed only after progress is set, because OnRegisterAchieve uses
			// progress to skip finished achievements.
			AchieveHelper.InStance().OnRegisterAchieve();
	
		}catch(Exception e){
			DebugLogManager.Log(e);
		}
	}
	/// <summary>
	/// Requests the prize for achievement id. Only a result of 2 changes local state, and the
	/// callback is invoked for every result.
	/// </summary>
	public void OnAskAchievePrize(int id, Action<JObject> cb)
	{
		CSAskGetAchievePrize ask = new CSAskGetAchievePrize();
		ask.uid = PlayerHelper.InStance().mUID;
		ask.aid = id;
		
		UnityHttpHelper.InStance().Post(ask, 10000, (resp)=>{
			int result = (int)resp["result"];
			if(result == 2)
			{
				
				// The achievement to mark is taken from the reply's aid, not from the id argument.
				int aid= (int)resp["aid"];
				//设置状态
				Achieve achieve = AchieveHelper.InStance().FindAchieve(aid);
				if(achieve!=null)
				{
				 	// Sets prize to 1 so the local status matches the claimed state without
				 	// reloading from the server.
				 	achieve.status.prize = 1;
				}
				
				//获得奖励
				ItemDesc itemReward = new ItemDesc();
				itemReward.param = (int)resp["item"]["param"];
				itemReward.type = (int)resp["item"]["type"];
				
				PlayerHelper.InStance().AddItem(itemReward);
				
			}
			
			if(cb!=null)
				cb(resp);
		});
	}
	/// <summary>
	/// Subscribes each unfinished achievement's OnAction to the dispatcher event that feeds its
	/// counter type. Several counter types share one event: both challenge outcomes, all
	/// heart-arena hit counts and all cloth-depot ownership types. Finished achievements get no
	/// listener.
	/// </summary>
	public void OnRegisterAchieve()
	{
		Achieve achieve = null;
		foreach(KeyValuePair<int, Achieve> pair in mAchieves)
		{
			achieve = pair.Value;
			if(achieve ==null)
				continue;
			
			// Uses >= so a progress value clamped to exactly the target counts as finished.
			if(achieve.nProgress >= achieve.nAchieveExpParam)//已经完成了
				continue;
			
			switch((ELadiesCensusIndx)achieve.nAchieveExpType)
			{
			case ELadiesCensusIndx.ECENSUSINDX_MAPMISSION_FINISHNUM:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_MAPMISSION_FINISH, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_CLOTHMAKE_MAKETIMES:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_CLOTHEMAKE_COMPLETE, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_BEAUTYCONTEST_JOIN:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_BEAUTYCONTEST_JOINCOMPLETE, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_BEAUTYCONTEST_RATER:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_BEAUTYCONTEST_RATERCOMPLETE, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_FLASHING_TIMES:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_FLASHING_JOINCOMPLETE, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_BEAUTYCOMPETITION_JOIN:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_BEAUTYCOMPETITION_COMPLETE, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_SUITHORNOR_OWNNUM:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_SUITHONOR_STATUSCHANGED, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_DAILYEXCHANGE_TIMES:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_DAILYEXCHANGE_COMPLETE, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_BSTREET_EXPLORTIME:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_BSTREET_EXPLORE, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_MATERIAL_OWNGOLDMATERIAL:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_MATERIALDEPOT_NEWMATERIAL, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_MISSIONDAILYSALE_FINISHNUM:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_DAILYSALEMISSION_COMPLETE, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_MISSIONORDER_FINISHNUM:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_ORDERMISSION_COMPLETE, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_CHALLEAGE_WIN:
			case ELadiesCensusIndx.ECENSUSINDX_CHALLEAGE_LOSE:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_CHALLEAGE_COMPLETE, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_SHARE_TIMES:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_SHARE_COMPLETE, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_MAGICROOM_MIHITS:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_MAGICROOM_MICOMPLETE, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_MAGICROOM_MEHITS:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_MAGICROOM_MECOMPLETE, achieve.OnAction);	
				break;
			case ELadiesCensusIndx.ECENSUSINDX_MAGICROOM_HAHITS:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_MAGICROOM_HACOMPLETE, achieve.OnAction);	
				break;
			// Friend count has no event, so these achievements get no listener here.
			case ELadiesCensusIndx.ECENSUSINDX_FRIENDS_NUM:
				break;
			case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_THREEHITS:
			case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_FOURHITS:
			case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_FIVEHITS:
			case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_SIXHITS:
			case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_SEVENHITS:
			case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_EIGHTHITS:
			case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_NINEHITS:
			case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_TENHITS:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_HEARTARENA_GETPRIZE, achieve.OnAction);	
				break;
				
			case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNHAIR:
			case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNDRESS:
			case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNOVERCOAT:
			case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNCLOTH:
			case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNPANTS:
			case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNSOCKS:
			case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNSHOOES:
			case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNACCESS:
				GameEventDispatcher.InStance().RegisterEvent(EGameActionDefine.EACTION_EVENT_CLOTHDEPOT_NEWCLOTH, achieve.OnAction);	
				break;
			// Unknown counter types are only logged, and the achievement gets no listener.
			default:
				DebugLogManager.Log("成就系统未定义的期望数据类型."+achieve.nAchieveExpType);
				break;
			}
		}
	}
	/// <summary>
	/// Loads every achievement template from the local "achieve" table. Columns are read by
	/// position: 0 is the ID, 1 and 2 are language IDs for name and description, 3 and 4 are
	/// counter type and target, and 5 to 7 are prize fields. There is no clear here, so call Clear
	/// before reloading, or Dictionary.Add throws on the first repeated ID.
	/// </summary>
	public void Start()
	{
		SqliteHelper h = DBHelper.InStance().GetTleDBHelper();
		SqliteDataReader reader = h.ReadTable("achieve");
		int namelag = 0;
		int desclang = 0;
		while(reader.Read())
		{
			Achieve achieve = new Achieve();
			achieve.nAchieveID = reader.GetInt32(0);
			namelag = reader.GetInt32(1);
			desclang = reader.GetInt32(2);
			achieve.nAchieveExpType = reader.GetInt32(3);
			achieve.nAchieveExpParam = reader.GetInt32(4);
			achieve.nAchievePrizeType = reader.GetInt32(5);
			achieve.nAchievePrizeParam1 = reader.GetInt32(6);
			achieve.nAchievePrizeParam2 = reader.GetInt32(7);
			
			achieve.strAchieveName = LanguageHelper.InStance().FindLanguage(namelag);
			achieve.strAchieveDesc = LanguageHelper.InStance().FindLanguage(desclang);
			
			mAchieves.Add(achieve.nAchieveID, achieve);
		}
		reader.Dispose();
	}
	public void Clear()
	{
		mAchieves.Clear();
	}
	
}
// 活动管理
public class ActivitiesHelper : Singleton<ActivitiesHelper>
{
	
	/// <summary>
	/// Activities from the last Initialize call, in server order.
	/// </summary>
	public List<ActivityCtx> mActivities = new List<ActivityCtx>();
	
	public ActivitiesHelper()
	{
	}
	
	/// <summary>
	/// Linear search that returns the first activity whose id equals the enum value, or null if
	/// none does.
	/// </summary>
	public ActivityCtx FindActivity(EAcitivityType tp)
	{
		for(int i=0;i<mActivities.Count;i++)
		{
			if(mActivities[i].id == (int)tp)
			{
				return mActivities[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Replaces the whole list. Unlike the achievement data, resp is itself the array, not an
	/// object holding one.
	/// </summary>
	public void Initialize(JToken resp)
	{
		mActivities.Clear();
		
		ActivityCtx ctx = null;
		
		JArray infos = JArray.Parse(resp.ToString());
		
		DateTime dt = DateTime.Now;
		for(int i=0;i<infos.Count;i++)
		{
			 ctx = new ActivityCtx();
			 ctx.id = (int)infos[i]["id"];
			
			// The server sends the end as seconds remaining, so both start and end are pinned to
			// the local clock at parse time. For example, end "3600" gives an end one hour after
			// this call.
			int endsec = int.Parse(infos[i]["end"].ToString());
			
			ctx.start = DateTime.Now;
			ctx.end = ctx.start.AddSeconds(endsec);
			
			ctx.flag = infos[i]["flag"].ToString();
			
			mActivities.Add(ctx);
		}
	}
	

}
// 提示管理
public class AdviseHelper : Singleton<AdviseHelper>
{
	/// <summary>
	/// Three hint texts for one mission, already resolved from language IDs. They default to empty
	/// strings instead of null.
	/// </summary>
	public class AdviseCtx
	{
		public int nMissionID;
		public string adFree = string.Empty;
		public string adGold = string.Empty;
		public string adGem = string.Empty;
	}
	
	public Dictionary<int, AdviseCtx> mAdvises = new Dictionary<int, AdviseCtx>();
	
	public AdviseHelper()
	{
	}
	
	/// <summary>
	/// Returns null when the mission has no row in the "advise" table.
	/// </summary>
	public AdviseCtx FindAdvise(int mission)
	{
		if(mAdvises.ContainsKey(mission))
		{
			return mAdvises[mission];
		}
		return null;
	}	
	
	/// <summary>
	/// Clears first, so unlike AchieveHelper.Start it can be rerun safely unless the table itself
	/// repeats a mission ID. Column 0 is the mission ID, and columns 1 to 3 are language IDs for
	/// the three texts.
	/// </summary>
	public void Start()
	{
			mAdvises.Clear();
		
			SqliteHelper h = DBHelper.InStance().GetTleDBHelper();
			SqliteDataReader reader = h.ReadTable("advise");
			
			AdviseCtx ctx = null;
			int tmpID = 0;
			while(reader.Read())
			{
				ctx = new AdviseCtx();
				ctx.nMissionID = reader.GetInt32(0);
				
				tmpID = reader.GetInt32(1);
				ctx.adFree = LanguageHelper.InStance().FindLanguage(tmpID);
				
				tmpID = reader.GetInt32(2);
				ctx.adGold = LanguageHelper.InStance().FindLanguage(tmpID);
				
				tmpID = reader.GetInt32(3);
				ctx.adGem = LanguageHelper.InStance().FindLanguage(tmpID);
			
				
				mAdvises.Add(ctx.nMissionID, ctx);
			}
			reader.Dispose();
	}

}
// 四月一日管理
public class AiresPrize
{
	public int id;
	public int cloth;
	public int cost;
}

//愚人节处理
public class AiresHelper : Singleton<AiresHelper>
{
	public const int mAiresLightID = 87;
	/// <summary>
	/// Filled from the reply's "td" field on initialize, and reset to 0 before each successful
	/// parse.
	/// </summary>
	public int mAiresLightToday;//今天第几次膜拜
	public List<AiresPrize> mAiresPrizes = new List<AiresPrize>();//神像
	/// <summary>
	/// IDs of prizes already exchanged. The server's "rec" list seeds it, and each successful
	/// exchange appends to it.
	/// </summary>
	public List<int> mAiresExchangeHistory = new List<int>();//历史膜拜记录
	
	public AiresHelper()
	{
	}
	
	/// <summary>
	/// On result 2 it rebuilds prizes, history and today's count from scratch, so stale entries
	/// never mix with new ones. The callback runs whatever the result.
	/// </summary>
	public void OnAskAiresInitialize(Action<JObject> cb)
	{
		CSAskAiresInitialize ask = new CSAskAiresInitialize();
		
		UnityHttpHelper.InStance().Post(ask, 10000,(resp)=>{
			int result = int.Parse(resp["result"].ToString());
			if(result == 2)
			{
				mAiresPrizes.Clear();
				mAiresExchangeHistory.Clear();
				mAiresLightToday = 0;
				
				AiresPrize prize = null;
				JArray infos = JArray.Parse(resp["info"].ToString());
				for(int i=0;i<infos.Count;i++)
				{
					prize = new AiresPrize();
					prize.id = int.Parse(infos[i]["id"].ToString());
					prize.cloth = int.Parse(infos[i]["cloth"].ToString());
					prize.cost = int.Parse(infos[i]["cost"].ToString());
					mAiresPrizes.Add(prize);
				}
				
				JArray hiss = JArray.Parse(resp["rec"].ToString());
				for(int i=0;i<hiss.Count;i++)
				{
					int history = int.Parse(hiss[i].ToString());
					mAiresExchangeHistory.Add(history);
				}
				
				
				mAiresLightToday = int.Parse(resp["td"].ToString());
				
			}
			
			if(cb!=null)
				cb(resp);
		});
	}
	
	/// <summary>
	/// Exchanges prize pID. On result 2 the local material and clothing counts are overwritten with
	/// the totals the server reports, rather than incremented, so the local state matches the
	/// server even if it had drifted.
	/// </summary>
	public void OnAskAiresExchange(int pID, Action<JObject> cb)
	{
		CSAskAiresExchange ask = new CSAskAiresExchange();
		ask.id = pID;
		
		UnityHttpHelper.InStance().Post(ask, 10000,(resp)=>{
			
			int result = int.Parse(resp["result"].ToString());
			
			
			if(result == 2)
			{
				int incomeMateID = int.Parse(resp["mate"].ToString());
				int incomeMateNum = int.Parse(resp["mateHas"].ToString());
				int incomeClothID = int.Parse(resp["cloth"].ToString());
				int incomeClothNum = int.Parse(resp["clotHas"].ToString());
				
				//膜拜
				mAiresExchangeHistory.Add(pID);
				
				//得到材料
				LadiesAsset materialasset = MaterialDepotHelper.InStance().FindMaterial(incomeMateID);
				if(materialasset!=null)
				{
					// A material not yet in the depot is not created here. Only existing entries
					// get the server total.
					materialasset.num = incomeMateNum;
				}
				//获得服饰
				AttrireDepotHelper.InStance().AddCloth(incomeClothID, 1);
				AttireInst incomeattireInst = AttrireDepotHelper.InStance().FindAttireInstByID(incomeClothID);
				// AddCloth adds 1 first, and then the count is forced to the server's total if the
				// two differ.
				if(incomeattireInst.nNum!=incomeClothNum)
				{
					incomeattireInst.nNum = incomeClothNum;
				}
				
			}
			
			if(cb!=null)
				cb(resp);
		});
	}
}

// 统计常量定义
public class AnalticalEvent 
{
	/// <summary>
	/// Codes are sent to StatAgent.onEvent as decimal text through ToString, so changing a value
	/// changes the event name recorded, for example 70 becomes "70".
	/// </summary>
	public const int EAE_MONTHLYATTEND = 1;//月签到
	public const int EAE_WEEKATTEND_1DAY = 2;//周签到第1天
	
	
	public const int EAE_CLOTHDEPOT_BUYCLOTHGOLD = 3;//购买装备箱子 - 金币购买
	public const int EAE_CLOTHDEPOT_BUYCLOTHGEM = 4;//购买装备箱子 - 钻石购买
	
	public const int EAE_LUCKROUL_FREEONCE = 5;//幸运转盘的免费次数
	public const int EAE_LUCKROUL_PAYONCE = 6;//幸运转盘的金币次数
	public const int EAE_LUCKROUL_PAYTEN = 7;//幸运转盘的金币连续转1O次
	
	public const int EAE_MAGICROOM_TANGGUOFREE = 8;//魔法屋的免费伴侣
	public const int EAE_MAGICROOM_TANGGUOPAY = 9;//魔法屋的付费伴侣
	
	public const int EAE_MAGICROOM_QIANGWEIFREE = 10;//魔法屋的强尾免费组队
	public const int EAE_MAGICROOM_QIANGWEIPAY = 11;//魔法屋的强尾付费组队
	
	public const int EAE_MAGICROOM_ZHANXINGFREE = 12;//魔法屋的战姓免费组队
	public const int EAE_MAGICROOM_ZHANXINGPAY = 13;//魔法屋的战姓付费组队
	
	public const int EAE_RMB_FIRSTPAY = 14;//首次充值
	
	public const int EAE_RMB_25MONTHCARD = 15;//$25月卡
	public const int EAE_RMB_50MONTHCARD = 16;//$50月卡
	
	
	public const int EAE_HEARTARENA_PLAY = 17;//心灵赛免费游玩
	public const int EAE_HEARTARENA_BUYTICKET = 18;//购买心灵赛次数
	
	public const int EAE_HEARTARENA_WIN0 = 19;//心灵寨0场奖励
	public const int EAE_HEARTARENA_WIN1 = 20;//心灵赛连胜1场奖励
	public const int EAE_HEARTARENA_WIN2 = 21;//心灵赛连胜2场奖励
	public const int EAE_HEARTARENA_WIN3 = 22;//心灵赛连胜3场奖励
	public const int EAE_HEARTARENA_WIN4 = 23;//心灵赛连胜4场奖励
	public const int EAE_HEARTARENA_WIN5 = 24;//心灵赛连胜5场奖励
	public const int EAE_HEARTARENA_WIN6 = 25;//心灵赛连胜6场奖励
	public const int EAE_HEARTARENA_WIN7 = 26;//心灵赛连胜7场奖励
	public const int EAE_HEARTARENA_WIN8 = 27;//心灵赛连胜8场奖励
	public const int EAE_HEARTARENA_WIN9 = 28;//心灵赛连胜9场奖励
	
	public const int EAE_CODE_USEOK = 29;//兑换码成功
	public const int EAE_CODE_USEFAILED = 30;//兑换码失败
	
	public const int EAE_INVEST_1SEESION = 31;//投资项目第一个
	public const int EAE_INVEST_2SEESION = 32;//投资项目第二个
	public const int EAE_INVEST_3SEESION = 33;//投资项目第三个
	public const int EAE_INVEST_4SEESION = 34;//投资项目第四个
	public const int EAE_INVEST_5SEESION = 35;//投资项目第五个
	
	public const int EAE_QUICKBUY_GOLD = 36;//快速购买金币
	public const int EAE_QUICKBUY_GEM = 37;//快速购买钻石
	public const int EAE_QUICKBUY_POWER = 38;//快速购买体力
	
	public const int EAE_MISSIONGIFT_1SESSION = 39;//地图终极大礼的第一个
	public const int EAE_MISSIONGIFT_2SESSION = 40;//地图终极大礼的第二个
	public const int EAE_MISSIONGIFT_3SESSION = 41;//地图终极大礼的第三个
	public const int EAE_MISSIONGIFT_4SESSION = 42;//地图终极大礼的第四个
	public const int EAE_MISSIONGIFT_5SESSION = 43;//地图终极大礼的第五个
	public const int EAE_MISSIONGIFT_6SESSIION = 44;//地图终极大礼的第六个
	
	public const int EAE_CLOTHBG_BUY = 45;//购买箱子
	public const int EAE_CLOTHBG_BUYGOLD = 46;//购买箱子 - 金钱
	public const int EAE_CLOTHBG_BUYGEM = 47;//购买箱子 - 钻石
	
	public const int  EAE_DAILYPOWER_18CLOCK = 48;//18点体力赠送
	public const int  EAE_DAILYPOWER_12CLOCK = 49;//12点体力赠送
	public const int  EAE_DAILYPOWER_21CLOCK = 50;//21点体力赠送
	
	public const int  EAE_ENLIVE_FINISHMISSION = 51;//活跃度-完成任务
	public const int  EAE_ENLIVE_MAKECLOTH = 52;//活跃度-合成装备
	public const int  EAE_ENLIVE_NORORDER = 53;//活跃度-普通订单
	public const int  EAE_ENLIVE_SEORDER = 54;//活跃度-特殊订单
	public const int  EAE_ENLIVE_SHARE = 55;//活跃度-分享
	public const int  EAE_ENLIVE_ZHANXING = 56;//活跃度-战姓
	public const int  EAE_ENLIVE_HEARTARENA = 57;//活跃度-心灵竞技场
	public const int  EAE_ENLIVE_MISSIONEVAS = 58;//活跃度-事件遇到
	public const int  EAE_ENLIVEPRIZE_30POINT = 59;//活跃度奖励-30点
	public const int  EAE_ENLIVEPRIZE_60POINT = 60;//活跃度奖励-60点
	public const int  EAE_ENLIVEPRIZE_100POINT = 61;//活跃度奖励-100点
	
	public const int EAE_CATCH_INVALIDAPK = 62;//捕获_无效的APK签名
	public const int EAE_CATCH_MSGINVALID = 63;//捕获_通讯消息无效
	public const int EAE_CATCH_OTHERLOGIN = 64;//捕获_登录在别的设备上
	public const int EAE_CATCH_INVALIDOP = 65;//捕获_无效的操作
	public const int EAE_CATCH_INVALIDCMD = 66;//捕获_无效的CMD
	public const int EAE_CATCH_INVALIDPARAS = 67;//捕获_无效的操作参数
	
	public const int EAE_HEARTARENA_NEWPRIZE = 68;//心灵赛新的奖励
	public const int EAE_HEARTARENA_GEMALIVE = 69;//钻石复活次数
	
	public const int EAE_CLOTHMAKE_OK = 70;//成功制作服饰
	public const int EAE_CLOTHMAKE_FAILD = 71;//制作失败
	
	public const int EAE_MATERIAL_MAKE = 72;//合成材料
	
	
	public const int EAE_WEEKATTEND_2DAY = 73;
	public const int EAE_WEEKATTEND_3DAY = 74;
	public const int EAE_WEEKATTEND_4DAY = 75;
	public const int EAE_WEEKATTEND_5DAY = 76;
	public const int EAE_WEEKATTEND_6DAY = 77;
	public const int EAE_WEEKATTEND_7DAY = 78;
	
	public const int EAE_MAPMISSION_GOLD = 79;//通关 -- 随机金币
	public const int EAE_MAPMISSION_MATERIALS = 80;//通关 -- 随机材料
	
	public const int EAE_NET_TIMEOUT = 81;//网络超时
	public const int EAE_NET_DECODERROR = 82;//解码错误
	public const int EAE_NET_CANNTCONNECT = 83;//无法连接
	public const int EAE_NET_OTHERERROR = 84;//其他错误
	
	public const int EAE_GETSERVERADDRFAILD = 85;//查找网络异常
	
	public const int EAE_LOGIN_GETDATAFAILED = 86;//查找档案失败
	public const int EAE_LOGIN_GETDATAOK = 87;//查找档案成功
	public const int EAE_LOGIN_CREATEOK = 88;//新账户创建成功
	public const int EAE_LOGIN_CREATEERROR = 89;//新账户创建失败
	public const int EAE_LOGIN_ASKLOGIN = 90;//发送信任登录请求
	public const int EAE_LOGIN_ASKVERSION = 91;//发送版本查询请求
}
// 装备制作
public class AttireMakeHelper : Singleton<AttireMakeHelper>
{
	/// <summary>
	/// Recipe being made. SetMakeRecipe sets it and recomputes all the fields below from it.
	/// </summary>
	public int mRecipeID=0;//配方的ID
	public int mMakeOdds=0;//成功率
	/// <summary>
	/// Number of paid luck steps. Each step adds 5 to mRecipeLucky, and the count is sent as
	/// "lucky" in the make request.
	/// </summary>
	public int mPayCount=0;//加钱的次数
	/// <summary>
	/// Cost of the next make attempt, including what the paid luck steps add on.
	/// </summary>
	public int mMakeMoney=0;//所需的钱
	/// <summary>
	/// Crafting luck bonus for the player's VIP level. It is added to mRecipeLucky to give
	/// mMakeOdds.
	/// </summary>
	public int mVipLucky=0;	
	/// <summary>
	/// Recipe base luck plus purchased steps. It is kept between recipe.nLucky and 100 - mVipLucky,
	/// so mMakeOdds stays at or below 100.
	/// </summary>
	public int mRecipeLucky=0;
	
	public AttireMakeHelper()
	{
	}
	
	/// <summary>
	/// Sends the current recipe and paid step count. On result 2 the gold is set to the server
	/// value and materials are deducted whether or not flag reports success. The completion event
	/// carries flag as 1 or 0.
	/// </summary>
	public void OnAskMakeCloth(Action<JObject> cb)
	{
		CSAskMakeCloth ask = new CSAskMakeCloth();
		ask.uid = PlayerHelper.InStance().mUID;
		ask.recipe = mRecipeID;
		ask.lucky = mPayCount;
		
		UnityHttpHelper.InStance().Post(ask, 10000, (resp)=>{
			int result = (int)resp["result"];
			if(result == 2)
			{
				// 是否成功
				bool flag = (bool)resp["flag"];
				
				int curGold = (int)resp["gold"];
				// 先将服务器发过来的钱作为当前用户的钱
				int srcMoney = PlayerHelper.InStance().GetMoney();
				// Sets gold to the server's total instead of subtracting the cost locally.
				Singleton<PlayerHelper>.InStance().mGold.SetValue(curGold);
				
				if(flag)
				{
					//制作成功
					//1 获得服饰
					int clothID = (int)resp["cloth"];
					PlayerHelper.InStance().AddClothToDepot(clothID, 1);
				}				
				
				//所有情况下, 扣除材料
				//2 扣除材料
				RecipeTle recipe = RecipeHelper.InStance().FindRecipe(mRecipeID);
				if(recipe==null)
				{
					DebugLogManager.Log("无法查找到指定配方模板数据,id:"+mRecipeID);
				}
				else
				{
					for(int i=0;i<recipe.nStuffID.Length;i++)
					{
						// Zero stuff IDs are empty recipe slots and are skipped. Each other slot
						// removes its count by adding a negative amount.
						if(recipe.nStuffID[i]!=0)
							MaterialDepotHelper.InStance().AddMaterial(recipe.nStuffID[i], -recipe.nStuffNum[i]);
					}
				}
				
				GameEventDispatcher.InStance().OnActiveEvent(EGameActionDefine.EACTION_EVENT_CLOTHEMAKE_COMPLETE, mRecipeID, Convert.ToInt32(flag));
				
				StatAgent.onEvent(AnalticalEvent.EAE_CLOTHMAKE_OK.ToString());
			}
			else
			{
				StatAgent.onEvent(AnalticalEvent.EAE_CLOTHMAKE_FAILD.ToString());
			}
			if(cb!=null)
				cb(resp);
			
			// Runs after the callback, so the callback still sees this attempt's odds and cost.
			// The reset then clears the paid steps for the next attempt.
			SetMakeRecipe(mRecipeID);
			
		});
	}

	/// <summary>
	/// Resets odds and cost to the recipe's base for the player's VIP level. For example, nLucky 70
	/// with VIP bonus 10 gives odds 80, while nLucky 95 with bonus 10 is capped at 100. An ID of 0
	/// or an unknown recipe logs an error and leaves the previous values in place.
	/// </summary>
	public void SetMakeRecipe(int id)
	{
		if(id==0)
		{
			UnityEngine.Debug.LogError("合成配方ID为0");
			return;
		}
		mRecipeID = id;
		RecipeTle recipe = RecipeHelper.InStance().FindRecipe(mRecipeID);
		if(recipe==null)
		{
			UnityEngine.Debug.LogError("无法查找到配方数据,id:"+mRecipeID);
			return;
		}
		
		PlayerHelper playerHelper = PlayerHelper.InStance();
		mVipLucky = VipInfoHelper.InStance().GetVipPrivilege(playerHelper.mVipLev).mClothMake;
		
		mMakeMoney = recipe.nNeedMoney;
		mRecipeLucky = recipe.nLucky;
		mMakeOdds = recipe.nLucky + mVipLucky;
		if(mMakeOdds > 100)
			mMakeOdds = 100;
		
		mPayCount = 0;
	}
	/// <summary>
	/// Buys or refunds one luck step. It returns false without changing anything when already at
	/// the cap, when there are no steps to refund, or when the player cannot afford the new price.
	/// </summary>
	public bool ModifyMakeOdds(bool inc)
	{
		RecipeTle recipe = RecipeHelper.InStance().FindRecipe(mRecipeID);
		if(recipe==null)
			return false;
		int tmp = mPayCount;
		if(inc)
		{		
			// Already at the cap, for example mRecipeLucky 90 with VIP bonus 10, so another step
			// could add nothing.
			if(mRecipeLucky >= 100-mVipLucky)
			{
				return false;
			}
			tmp += 1;
		}
		else
		{
			if(mPayCount <= 0)
				return false;
			tmp-= 1;
		}
		
		// Price for the step count after the change, computed before any field is touched so that
		// a failed check leaves the state unchanged.
		int price = recipe.nNeedMoney + Common.CalPayoddsMoney(tmp);
		if(PlayerHelper.InStance().GetMoney() < price)
		{
			return false;
		}
		mMakeMoney = price;
		if(inc)
		{
			mPayCount +=1;
			mRecipeLucky += 5;
			// Clamps the last partial step. For example, 88 + 5 = 93 with VIP bonus 10 becomes 90,
			// giving odds 100.
			if(mRecipeLucky >= 100-mVipLucky)
				mRecipeLucky = 100-mVipLucky;
			mMakeOdds = mRecipeLucky + mVipLucky;
		}
		else
		{
			mPayCount -= 1;
			mRecipeLucky -= 5;
			// A refund never goes below the recipe's base luck.
			if(mRecipeLucky < recipe.nLucky)
				mRecipeLucky = recipe.nLucky;
			mMakeOdds = mRecipeLucky + mVipLucky;
		}
		return true;
	}
	
	/// <summary>
	/// Checks money first, then each material slot. The first slot with ID 0 ends the list, and a
	/// missing or short material returns false.
	/// </summary>
	public bool CanMake()
	{
		if(mMakeMoney > PlayerHelper.InStance().GetMoney())
			return false;
		
		RecipeTle recipe = RecipeHelper.InStance().FindRecipe(mRecipeID);
		if(recipe==null)
			return false;
		
		LadiesAsset tmp = null;
		for(int i=0;i<recipe.nStuffID.Length;i++)
		{
			if(recipe.nStuffID[i]==0)
				break;
			tmp = MaterialDepotHelper.InStance().FindMaterial(recipe.nStuffID[i]);
			
			if(tmp==null)
				return false;
			if(tmp.num < recipe.nStuffNum[i])
				return false;
		}
		return true;
	}
	
	/// <summary>
	/// Returns every field to 0, so SetMakeRecipe must run again before odds are adjusted or a make
	/// request is sent.
	/// </summary>
	public void Clear()
	{
		mRecipeID = 0;
		mMakeOdds = 0;
		mPayCount = 0;
		mMakeMoney=0;
		mVipLucky=0;
		mRecipeLucky=0;
	}
	
}
// 服饰特卖管理
public class AttireSaleMonitor : Singleton<AttireSaleMonitor>
{
	Dictionary<int, AttireTle> mClothSaleMonitor = new Dictionary<int, AttireTle>();
	public AttireSaleMonitor()
	{
	}	
	
	public void InitializeSaleMonitor()
    {
	}
	
	public void Clear()
	{
		if(mClothSaleMonitor!=null)
			mClothSaleMonitor.Clear();
	}
	
	/// <summary>
	/// Returns null when no entry exists for id.
	/// </summary>
	public AttireTle FindClothMonitor(int id)
	{
		if(mClothSaleMonitor.ContainsKey(id))
			return mClothSaleMonitor[id];
		return null;
	}

	public void OnAskGetClothSalePrize(int id, Action<JObject> cb)
	{
	}
	
	//事件入口
	public void OnAttireSaleEvent(int id, int param)
	{
		
	}
}
public class AttireTle
{
	/// <summary>
	/// Grade values start at 1, so S is 1 and F is 7.
	/// </summary>
	public enum EAttireLv
	{
		ATTIRE_LEV_S=1,
		ATTIRE_LEV_A,
		ATTIRE_LEV_B,
		ATTIRE_LEV_C,
		ATTIRE_LEV_D,
		ATTIRE_LEV_E,
		ATTIRE_LEV_F,
	};
	
	/// <summary>
	/// Slot indices 0 to 15. AVTMAX is 16 and equals the number of slots.
	/// </summary>
	public enum EAvtPart
	{
		HAIRBACK = 0,		//头发后
		HAIRFRONT,			//刘海
		CLOTH,				//上衣
		PANTS,				//裤子
		OVERCOAT,			//外套
		SOCKS,				//丝袜连体衣
		SHOOES,				//鞋
		DRESS,				//连衣裙
		HEADDRESS,			//头饰
		EARRINGS,			//耳饰
		NECKLACE,			//项链
		BRACELET,			//手链
		WAISTDEC,			//腰饰
		ANKLET,				//脚饰
		SPECIAL,			//暂时没用
		BAG,				//手拿包
	
		AVTMAX,	
	};
	
	
	public int nItemID;						// 主键
	
			
	public int nLv;							// 级别
	public int nPrice;						// 金币价格
	public int nDbuyPrice;					// 钻石价格
	
	public string strName=string.Empty;					
	/// <summary>
	/// Defaults to AVTMAX, which is outside the real slot range 0 to 15, until a slot is assigned.
	/// </summary>
	public int nPart=(int)EAvtPart.AVTMAX;						// 服饰类型
	

	public int nCanSale;					// 是否可以组合/出售
	public int nDBuyMoneyType=1;				// 购买类型
	
	public int nRecipeID;					// 服饰配方模板ID
	

	public int nOrigin;						// 产地
	public int nMissionAcitve;				// 任务动态值			

	public int nCMark;
	
	public int nVisable;					// 是否可见，默认为NO
	
	public int nChip;						// 碎片数量
	public int nExChip;						// 合成碎片数量

	public string strDesc=string.Empty;								// 详细信息				
}
