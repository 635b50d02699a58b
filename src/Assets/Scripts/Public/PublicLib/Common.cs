/*
 * Holds game-wide tuning constants and small pure helpers: cost formulas, comma-separated int
 * serialization, and mapping a mission score to a grade or lotto level. Plain data classes follow
 * that hold table rows and server records. The helpers share no state and can be called in any
 * order. ItemDesc is the one data class with behavior: it packs two values into one int and splits
 * them again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Common  {
	/// <summary>
	/// Unlike every other value in Common, this is static rather than const. It can therefore be
	/// changed at runtime and is not copied into calling code at compile time the way const values
	/// are.
	/// </summary>
	public static int nPowerRecoverTime = 180;			// 恢复一点体力的时间

	public const int nDefaultNetTimeOutTime = 10000;	// 网络超时的时间(单位:ms)

	public const int nMaterialStarID = 76;
	public const int nMaterial_CrackerID = 84;
	/// <summary>
	/// These two IDs equal nValentinePinkRoseID (85) and nValentineBlueRoseID (86) further down.
	/// </summary>
	public const int nMaterial_Flower_Red = 85;
	public const int nMaterial_Flower_Blue = 86;

	public const int nClothMaxNum = 5;					// 持有服装的最大数量
	public const int nMaterialMaxNum = 50;				// 持有材料的最大数量
	public const int nMissionRankingMax = 50;			// 排行榜保存的最大数量
	public const int nMissionSEvaLottoSlots = 5;		// 评价SSS特殊每回有5个位能抽取

	public const int nBeautyContestRankinglimit = 50;	// 美人大赛的排行榜限制50名
	public const int nBeautyContestMaxFreeEva = 10;		// 无限制的10颗星星
	public const int nBeautyContestPrizeEva = 20;		// 达到这个限度
	public const int nBeautyContestFreeRecoverTm = 180;	// 评比的恢复时间3分钟恢复一颗星星评比

	public const int nMakerClothRecipMaxStuff = 6;		// 配方最大使用材料种类
	public const int nMakerChangeLuckyBase = 5;			// 材料兑换的幸运值判定基数

	public const int nMaterilOverlapLimit = 200;			// 材料的重叠最大数量

	public const int nChallengeTimePerDay = 6;			// 每日挑战次数限制6次
	public const int nChallengeHistoryMax = 10;			// 挑战记录限制

	public const int nCompetitionRankingNum = 30;		// 竞技大赛展示30位名次
	public const int nCompetitionSessionNum = 10;		// 竞技大赛限制10个
	public const int nCompetitionPrizeNum = 10;			// 竞技大赛奖励展示10名

	public const int nFlashingRankingNum = 30;			// 这个也是显示30名
	public const int nLaidesTidingsMaxNum = 20;			// 小道消息限制最大20条

	public const int nLadiesPrizeMaxNum = 20;			// 奖励记录的最大上限20条
	public const int nLadiesPrizeInPrizeMaxNum = 4;		// 显示的物品最大数量

	public const int nDailyAttendMaxDays = 7;			// 每周连续签到的最大天数
	public const int nDailyExchangeThemeParamMax = 6;	// 每周交换主题的适应人群最大数量
	public const int nDailyExchangeSuiteMaxNum = 8;		// 每周交换的套装数最大上限
	public const int nDailyChallengeMaxFreePoint = 6;	// 挑战获得免费到达每周的上限后，重置新的周期

	public const int nShopDefaultCounter = 3;			// 店铺默认的柜台数量
	public const int nShopDefaultCounterCapacity = 20;	// 一般店铺柜台的数量
	public const int nShopDefaultFloorID = 1;			// 默认的地板
	public const int nShopDefaultCarpetID = 1;			// 默认的地毯
	public const int nShopDailyMissionMaxSaleNm = 3;	// 每日上架的任务数量
	public const int nShopOrderLimitPerDay = 6;			// 每日修改店铺的次数
	public const int nShopOfflineSaleCostTime = 60;		// 商店经营的时间内CD
	public const int nShopMaxSlotNum = 6;				// 商店内最大摆售位置
	public const int nShopOnlineSaleMaxRecord = 10;		// 商店内拍卖最大记录数量

	public const int nHeartArenaJoinStarTicket = 1;		// 爱心竞技场需要买入的星星碎片
	public const int nHeartArenaRePrizeCostGem = 10;	// 爱心竞技场补领场次的钻石消耗

	public const int nDwarfTreasureChipID = 78;			// 侏儒宝石选择展示宝石的ID
	public const int nDwarfTreasureChipDrop = 30;		// 侏儒宝石每次出现的概率(目前写死在脚本中,这里只做评比的时候的判定基数)

	public const int nInvestMaxTimes = 5;				// 金主可以抽取的次数的上限

	public const int nMissionLvGiftMaxPrize = 6;		// 主线任务的豪华礼包最大数量

	public const int nValentineBlueRoseID = 86;			// 蓝玫瑰是count表中的数据
	public const int nValentinePinkRoseID = 85;			// 粉玫瑰是count表中的数据


	/// <summary>
	/// The price doubles with each draw, starting at 280: times 1 gives 280, times 2 gives 560,
	/// times 3 gives 1120. Times 0 returns 0 before Math.Pow is reached.
	/// </summary>
	public static int CalPayoddsMoney( int times)    // 计算金主抽取的价格
	{
		if (times == 0) {
			return 0;
		}

		return (int)(280.0f * (Math.Pow (2, times - 1)));
	}

	/// <summary>
	/// A comma follows every element, the last one included: {1, 2, 3} becomes "1,2,3," and an
	/// empty array gives an empty string. UnserializeDotString drops the trailing empty entry when
	/// reading it back.
	/// </summary>
	public static string SeralizeToDotString(int[] buff )	// 逗号类串化到一个字符(长度不定了)
	{
		string ret = string.Empty;
		for (int i=0; i<buff.Length; ++i) {
			ret += buff [i];
			ret += ",";
		}
		
		return ret;
	}

	/// <summary>
	/// Produces exactly the same format as the array overload.
	/// </summary>
	public static  string SeralizeToDotString( List<int> buff ) // 逗号类串化到一个字符(长度不定了)
	{
		string ret = string.Empty;
		for (int i =0; i<buff.Count; ++i) {
			ret += buff[i];
			ret += ",";
		}

		return ret;
	}
	
	/// <summary>
	/// Fills dst by index from 0 without resizing it, so dst must already hold at least as many
	/// slots as there are numbers; slots past the last number keep their old values. Empty segments
	/// are skipped, so "1,2,3," yields 1, 2, 3. Convert.ToInt32 throws on a segment that is not a
	/// number.
	/// </summary>
	public static void UnserializeDotString( string from, ref int[] dst )
	{
		string[] seglist = from.Split( new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries );
		for (int i =0 ;i <seglist.Length; ++i) {
			dst[i] = Convert.ToInt32(seglist[i]);
		}
	}

	/// <summary>
	/// Appends without clearing dst, so parsing twice into the same list keeps both sets of
	/// numbers.
	/// </summary>
	public static void UnserializeDotString( string from, ref List<int> dst )
	{
		string[] seglist = from.Split( new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries );
		for (int i=0; i<seglist.Length; ++i) {
			dst.Add(Convert.ToInt32(seglist[i]));
		}
	}


	/// <summary>
	/// The bands leave no gaps for non-negative scores: 4700 gives C, 20300 gives S, 30000 is still
	/// S while 30001 is SS, and anything above 40000 is SSS. Only negative scores stay NONE.
	/// </summary>
	public static EMissionEvaLV MissionEvaLvByScore( int score ) 		// 根据积分获得评定
	{
		EMissionEvaLV lv = EMissionEvaLV.EMISSIONEVA_LV_NONE;
		if (score >= 0   && score < 4700) {
			lv = EMissionEvaLV.EMISSIONEVA_LV_F;
		}else if (score >= 4700  && score < 10900) {
			lv = EMissionEvaLV.EMISSIONEVA_LV_C;
		}else if (score >= 10900 && score <15600) {
			lv = EMissionEvaLV.EMISSIONEVA_LV_B;
		}else if (score >= 15600 && score <20300) {
			lv = EMissionEvaLV.EMISSIONEVA_LV_A;
		}else if (score >= 20300 && score <=30000) {
			lv = EMissionEvaLV.EMISSIONEVA_LV_S;
		}else if (score >= 30001 && score <=40000) {
			lv = EMissionEvaLV.EMISSIONEVA_LV_SS;
		}else if (score >  40000 ) {
			lv = EMissionEvaLV.EMISSIONEVA_LV_SSS;
		}

		return lv;
	}

	/// <summary>
	/// Uses the same cut points as the S, SS and SSS bands in MissionEvaLvByScore, so each lotto
	/// level lines up with one of those grades. Every score below the S band, negative ones
	/// included, maps to AUTOMAX.
	/// </summary>
	public static EMissionLottoLev CalcMissionLottoLev( int score ) 	// 计算任务奖池等级
	{
		// 隐藏ALL
		if (score < 20300) {
			return EMissionLottoLev.EMISSION_LOTTOLEV_AUTOMAX;
		}

		// S
		if (score >=20300 && score <=30000) {
			return EMissionLottoLev.EMISSION_LOTTOLEV_ONE;
		}

		// SS
		if (score >= 30001 && score <= 40000) {
			return EMissionLottoLev.EMISSION_LOTTOLEV_TWO;
		}
			
		// SSS
		return EMissionLottoLev.EMISSION_LOTTOLEV_THR;
	}


	/// <summary>
	/// The cost is quadratic in wins and lowest at 2 and 3 wins, which both cost the base
	/// nHeartArenaRePrizeCostGem of 10. 4 wins gives 5*2*1+10 = 20 and 5 wins gives 5*3*2+10 = 40.
	/// Below 2 it rises again: 1 win gives 20 and 0 wins gives 40.
	/// </summary>
	public static int CalcHeartAgainGems(int wins)		// 计算爱心竞技场再次挑战需要的钻石
	{
		return 5 * ( wins -2 ) * (wins - 3) + nHeartArenaRePrizeCostGem;
	}
}

/// <summary>
/// Byte counts, each a whole multiple of 1024.
/// </summary>
public class PacketSize
{
	// 包大小，10240 = 10k，以此类推
	public const int nSize_1K = 1024;
	public const int nSize_10K = 10240;
	public const int nSize_20K = 20480;
	public const int nSize_40K = 40960;
	public const int nSize_50K = 51200;
}

public class PublicDefine
{
	public const int nRandomBase = 10000;
}

public class StoreProgmoCtx
{
	public int id;
	public int amount;
	public int flag;					// 0 区分
	public string start = string.Empty;
	public string end = string.Empty;
}

public class MaterialTle
{
	public int nID;
	public int nLev;
	public string strName = string.Empty;
	public List<int> Origins = new List<int>();
	public string nDesc = string.Empty;
	public int nPrice;
	public int nCanSell;
}

public class ActivityCtx
{
	public int id; 			// 配置表id
	/// <summary>
	/// Both bounds default to DateTime.MinValue, so an entry whose dates are never set has both at
	/// the earliest representable date.
	/// </summary>
	public DateTime start = DateTime.MinValue;
	public DateTime end = DateTime.MinValue;
	public string flag = string.Empty;
}

public class GroupGoods
{
	public int id;
	public int region;		// 商品所属的商店代码
	public int type;		// 物品类型
	public int item;		// 商品参数1，物品的条目编号
	public int num;			// 商品参数2，物品的数量
	public int refer;		// 商品参考价格
	public int ctype;		// 商品的买入货币类型
	public int price;		// 商品的摆售价格
	public int cost;		// 商品消耗积分
}

/// <summary>
/// param is written through FillParam and read through GetHLex and GetLLex, which split it at bit
/// 11.
/// </summary>
public class ItemDesc
{
	// 不同类型对param 的使用
	// 普通物品:
	// 1::  不使用，强设为0
	// 材料
	// 2::  物品条目编号，本身的个数
	// 时间物品
	// 3::  物品条目编号，购买的持续时间
	// 物件:
	// 4::  之前的个数 | 之后的个数
	// 5::  之前装备的id | 之后装备的id
	// 服饰:(内部封装一份物品描述的组合)
	// 6::  服装(siut，狄丽类等带有编号的),库存个数 (suit和cloth2个 item之间的代替)
	// 额外物品:
	// 7::  key_gem = 键 ;  nomi ;  vip ;  emblem ;  heart; ticket_argue_specific ; ticket_argue_dicsount ; 功能道具
	//      恋歌，DLC等(product item)
	// 8::  选项
	// 9::  代码，其编号对应的引擎会处理功能，处理不做容错性判断(担心会搞出问题)

	public int type;		// 物品项目的类型
	public int param;		// 参数(高位21位，低位11位)

	/// <summary>
	/// Clears param, puts p1 in, shifts it left 11 bits and ORs in p2. With p1 = 5 and p2 = 3: 5
	/// &lt;&lt; 11 = 10240, plus 3 gives 10243. GetHLex then returns 10243 &gt;&gt; 11 = 5 and
	/// GetLLex returns 10243 &amp; 2047 = 3.
	/// </summary>
	public void FillParam( int p1, int p2 ) {		// 这个代码有危险(可能需要修改),int型32位到头了
		// The limit check runs before param is touched, so a call that throws leaves the earlier
		// value in place.
		if (p1 >= (1 << 21) || p2 >= (1<<11)) {
			throw new Exception("参数填充超出预设上限值");
		} 
		
		// Zeroing first keeps bits from an earlier fill out of the new value, since the next steps
		// only OR and shift.
		param &= 0;
		param |= p1;
		param <<= 11;
		param |= p2;
	}

	public int GetHLex() {			// 取高位一半
		return param >> 11;
	}

	public int GetLLex() {			// 取低位一半
		// (1 << 11) - 1 is 2047, a mask over the low 11 bits where FillParam put p2.
		return param &  ((1 << 11) - 1);
	}
}

public class ShopSaleRecord
{
	public string uid = string.Empty;
	public string name = string.Empty;
	public int iid;
	public int price;
	/// <summary>
	/// Defaults to DateTime.MaxValue until the record's time is set; ChallengeRecord.time uses the
	/// same default.
	/// </summary>
	public DateTime time = DateTime.MaxValue;
}

public class ChallengeRecord
{
	public int result;		// 0 胜利,1: 负
	public DateTime time = DateTime.MaxValue;
	public string  challenger = string.Empty;
	public string  challengername = string.Empty;
}

public class LadiesMissionScore
{
	public string uid = string.Empty;
	public string name = string.Empty;
	public int score;		// 当前成绩
}

public class LadiesCompetitionScore
{
	public string uid = string.Empty;
	public string name = string.Empty;
	public int score;
}

public class LadiesBeautyContestScore
{
	public string uid = string.Empty;
	public string name = string.Empty;
	public string avt = string.Empty;
	public int score;
}

public class LadiesFlashingScore
{
	public string uid = string.Empty;
	public string name = string.Empty;
	public string avt = string.Empty;
	public int score;
}

public class LadiesTidings
{
	public int indx;
	public int type = 7;
	public string param = string.Empty;
	public string time = string.Empty;
}

public class DailyAttendPrize
{
	public int days; 			// 累积连续登陆天数(day1,day2,... day7)
	public int type; 			// 物品类型
	public int num;				// 数量
}

public class LaidesPrize
{
	public int flag;
	public int origin;							// 奖励的原因
	public string desc = string.Empty;			// 描述
	public string time = string.Empty;		
	public List<ItemDesc> item = new List<ItemDesc>();
}

public class LadiesStoreGoods
{
	public int id;
	public string title = string.Empty;
	public string subtitle = string.Empty;
	public string desc = string.Empty;
	public int label;
	public int currency;
	public int price;
	public int agio;
	public int vip;
	public int nomi;
	public List<ItemDesc> items = new List<ItemDesc>();
}

public class LadiesHeartArenaRankingScore
{
	public string name = string.Empty;
	public int score;			// 当前成绩
}

public class LadiesHeartArenaPrize
{
	public int gems;
	public int cloth;
}

public class LadiesAnnouncement
{
	public string title = string.Empty;
	public string ctx = string.Empty;
}

public class LadiesMonthlyAttendCtx
{
	public int days;		// 需要签到的天数
	public int ptype;		// 奖励类型(0/1)
	public int param;		// 参数1 from ui_x
	public int param1;		// 参数2 from ui_y
	public int recost;		// 补领的消耗钻石数量
}

public class DwarfTreasureCtx
{
	public int id;
	public int cloth;		// 奖励服装的条目编号
	public int cost;		// 补领的时候钻石消耗
}

public  class LadiesActivitiesStatus
{
	public int type;		// 活动编号类型
	public int time;		// 标记次数
}

public class LadiesAchieveStatus
{
	public int id;			// 成就的编号条目id 
	public int prize;		// 奖励领取情况
}

public class LadiesAchieveSuitStatus
{
	public int id;			// 成就的编号id
	public int prize;		// 奖励状态
}

public class LadiesAsset
{
	public int id;			// 材料编号条目
	public int num;			// 材料个数
}

public class LadiesClothSale
{
	public int cloth;		// 出售服饰的条目编号
	public int num;			// 服饰的出售个数
	public int prize;		// 出售服饰个数的奖励状态
}

public class MissionStatus
{
	public int id;			// 任务的编号条目
	public int score;		// 当前任务得分
	public long ts;
}

public class MissionTipStatus
{
	public int id;			// 任务编号id
	public int goldAd;		// 已经补偿的金币行
	public int gemAd;		// 已经补偿的钻石行
}

public class SuitHornor
{
	public int id;			// 荣誉条目的编号
	public int label;		// 荣誉种类的编号
	public string name = string.Empty;		// 与荣誉相关联的套装name
	public List<int> ctx = new List<int>();		// 套装荣誉描述的参数

	public int type;		// 荣誉达到的评比类型：0: dailyexchange suiteranking	1: missionranking
	public int p1;			// 如果是dailyexchange: 参数 overallrank
	public int p2;			// missionranking: scrorelimit	
}

public class MissionGift
{
	public int lv;			// 任务参与度
	public int time; 		// 奖励次数
	public int cloth;		// 奖励的服装
	public int gold;		// 奖励的消耗
}

public class EnlivePrize
{
	public int id;			// 从1开始编号
	public int point;		// 奖励所需的活力
	public List<ItemDesc> prizes = new List<ItemDesc>();
}

public class EnliveOptions
{
	public int indx;
	public int num;
	public int enli;		// 增加的活力
}
