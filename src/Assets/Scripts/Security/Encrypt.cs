/*
 * Encrypts and decrypts UTF-8 text with DES, carrying the ciphertext as Base64, and defines
 * message objects identified by an integer op code. EncryptDES and DecryptDES use the same static
 * Keys array as the IV and take the first eight characters of the key string as the key, so text
 * round-trips only when both calls use the same key. On any exception both methods return their
 * input unchanged. Each message class derives from GameAssumpsit and sets op in its constructor.
 * The classes come in pairs such as CSAskLogin (2000) and SCLoginResult (2001), and in most pairs
 * the second code is the first plus one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

// DES加密解密
internal class Encrypt
{
    //避免被反编译可以以自己的构思生成秘钥
    private static byte[] Keys = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

    //使用UTF8编码对字符串进行加密和解密
    /// <summary>
    /// 加密数据
    /// </summary>
    /// <param name="encryptString">待加密的密文</param>
    /// <param name="encryptKey">加密密钥,要求为8位</param>
    /// <returns>加密成功返回加密后的字符串，失败返回源串</returns>
    public static string EncryptDES(string encryptString, string encryptKey)
    {
        try
        {
            // Substring(0, 8) throws for a key shorter than eight characters. A key whose first
            // eight characters encode to more than eight UTF-8 bytes is not a valid DES key size,
            // and the provider rejects it. Either failure ends in the catch.
            var rgbkey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            var rgbIV = Keys;
            var inputByteArray = Encoding.UTF8.GetBytes(encryptString);
            // A new provider and new streams are created on every call. Apart from the static Keys
            // array, nothing is kept between calls.
            var dCSP = new DESCryptoServiceProvider();
            var mStream = new MemoryStream();
            // The CryptoStream encrypts bytes as they are written and passes the ciphertext on
            // into mStream.
            var cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbkey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock pads and writes the last block; without it the tail of the
            // ciphertext never reaches mStream. With the default PKCS7 padding, 5 input bytes give
            // 8 bytes of ciphertext (12 Base64 characters), and 16 bytes give 24, because a whole
            // extra block of padding is added.
            cStream.FlushFinalBlock();
            return Convert.ToBase64String(mStream.ToArray());
        }
        catch
        {
            // On failure the plaintext comes back as it was, so the result is not always Base64.
            return encryptString;
        }
    }


    //<summary>
    //解密数据
    //</summary>
    //<param name="decryptString">待解密的密文</param>
    //<param name="decryptKey">解密密钥,要求为8位,和加密密钥相同</param>
    //<returns>解密成功返回解密后的字符串，失败返源串</returns>
    public static string DecryptDES(string decryptString, string decryptKey)
    {
        try
        {
            // Decryption needs the same eight characters and the same IV that EncryptDES used, or
            // the output bytes will not match the original text.
            var rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
            var rgbIV = Keys;
            // Text that is not valid Base64 throws FormatException here, and the catch returns the
            // input as it was.
            var inputByteArray = Convert.FromBase64String(decryptString);
            var DCSP = new DESCryptoServiceProvider();
            var mStream = new MemoryStream();
            var cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            // The padding is checked and removed here. A wrong key or damaged data usually fails
            // that check and throws, which again returns the input.
            cStream.FlushFinalBlock();
            return Encoding.UTF8.GetString(mStream.ToArray());
        }
        catch
        {
            return decryptString;
        }
    }
}

public class GameAssumpsit
{
	/// <summary>
	/// Each subclass sets op in its constructor, so op tells which message an instance is; a bare
	/// GameAssumpsit keeps the default of 0.
	/// </summary>
	public int op;			// 操作描述代码
}

public class CSAskRequestAgain : GameAssumpsit
{
	/// <summary>
	/// paras is the only string field in these message classes with no initializer, so it starts as
	/// null rather than empty.
	/// </summary>
	public string paras;
	public CSAskRequestAgain() {
		op = 9901;
	}
}

public class CSAskGameVersion : GameAssumpsit
{	
	public int resource;			//0: 校验 不传输更新url
	public int simple;				// 1: 校验 只传输server version (省去url串,针对只检查版本号走的流程)
	public string version = string.Empty;
	public string plat = string.Empty;
	
	public CSAskGameVersion() {
		op = 1888;
	}
}

public class SCRetGameVersion : GameAssumpsit
{
	public int result;				// 0: 成功	1：bundle版本过旧 2:apk过旧 需要下载更新(url不为空) 
									// 3: 服务器数据异常;4: 查询参数缺失;5: 查询参数错误;6: 平台数据缺失;7: 平台数据错误; 其它填充code是客户端服务器通讯问题可能没有更新稳定版本的包，没有资源...
	public int size;
	public string ver = string.Empty;
	public string url = string.Empty;
	public string sum = string.Empty;
	public string type = string.Empty;

	public SCRetGameVersion() {
		op = 1889;
	}
}

public class CSAskLogin : GameAssumpsit
{	
	public int resource;			// 是否资源 0: 否	1: 是
	public string uid = string.Empty;
	public string version = string.Empty;	// 当前使用的版本
	public string loginType = string.Empty; // 第三方app的渠道代码名称
	
	public CSAskLogin() {
		op = 2000;
	}
}

public class SCLoginResult : GameAssumpsit
{
	public int result; 				// 0: 成功 1: 失败 需要新创建用户
	public int lockState;			// 是否已经锁定(被封了)

	public SCLoginResult() {
		op = 2001;
	}
}

public class CSAskCreateLady : GameAssumpsit
{
	public int b64;					// 数据是否是64位加密格式
	public string uid = string.Empty;				// 用户识别符
	public string name = string.Empty; 			// 创建人物的名称

	public CSAskCreateLady() {
		op = 2002;
	}
}

public class SCRetCreateLady : GameAssumpsit {
	public int result;		// 0: 创建成功  1: 创建失败 

	public SCRetCreateLady() {
		op = 2003;
	}
}

public class CSAskLadiesInfo : GameAssumpsit
{
	public string uid = string.Empty;				// 用户识别符

	public CSAskLadiesInfo() {
		op = 2004;
	}
}

public class SCRetLadiesInfo : GameAssumpsit
{
	public string name = string.Empty;
	public int gold;
	public int gem;
	public int power;
	public int powermax;
	public int pos;
	public int vip;

	public int eye;				// 化妆对其代码
	public int mouth;			// 化妆队口中的代码
	public int adorn;
	public int coilb;

	/// <summary>
	/// Both lists start empty rather than null, so they can be iterated even when no entries are
	/// added.
	/// </summary>
	public List<int> oncelist = new List<int>();
	public List<int> resprizes = new List<int>();

	public SCRetLadiesInfo() {
		op = 2005;
	}

}

public class CSAskBindAccount : GameAssumpsit
{
	public string suid = string.Empty;	// 作为资源的账户 : 次账户
	public string puid = string.Empty;	// 作为用户的账户 : 主账户

	public CSAskBindAccount() {
		op = 2006;
	}
}

public class SCRetBindAccount : GameAssumpsit
{
	public string uid = string.Empty;		// 当前的主账户uid

	public SCRetBindAccount() {
		op = 2007;
	}
}

public class CSAskUpdatePrize : GameAssumpsit
{
	public int resid;				// 资源编号
	
	public CSAskUpdatePrize() {
		op = 2010;
	}

}

public class SCRetUpdatePrize : GameAssumpsit 
{
	public List<ItemDesc> prize = new List<ItemDesc>();

	public SCRetUpdatePrize() {
		op = 2011;
	}
}

public class CSAskDailyAttendInfo : GameAssumpsit
{
	public string uid = string.Empty;				// 请求用户的标识
	
	public CSAskDailyAttendInfo() {
		op = 2100;
	}
}

public class SCRetDailyAttendInfo : GameAssumpsit
{
	public int result;					// 0: 不能签到	1: 能签到
	public int sign;					// 今天是否领取
	/// <summary>
	/// Under the rule stated here, a streak of 6 maps to day 7 and a streak of 7 wraps to day 1,
	/// matching nDailyAttendMaxDays of 7.
	/// </summary>
	public int flag;					// 连续签到的天数 %7 + 1 标识签到天数
	public List<DailyAttendPrize> prizes = new List<DailyAttendPrize>();

	public SCRetDailyAttendInfo() {
		op = 2101;
	}
}

public class CSAskSignDailyAttend : GameAssumpsit
{
	public string uid = string.Empty;

	public CSAskSignDailyAttend() {
		op = 2102;
	}
}

public class SCRetSignDailyAttend : GameAssumpsit
{
	public int result;				// 0: 成功 1: 不可以签到
	public int type;				// 奖励类型
	public int num;					// 奖励数量

	public SCRetSignDailyAttend() {
		op = 2103;
	}
}

public class CSAskInviteCode : GameAssumpsit
{
	public string uid = string.Empty;

	public CSAskInviteCode() {
		op = 2400;
	}
}

public class SCRetInviteCode : GameAssumpsit
{
	public int result;
	public string code = string.Empty;

	public SCRetInviteCode() {
		op = 2401;
	}
}

public class CSAskUseInviteCode : GameAssumpsit
{
	public string uid = string.Empty;
	public string code = string.Empty;

	public CSAskUseInviteCode() {
		op = 2402;
	}
}

public class SCRetUseInviteCode : GameAssumpsit
{
	public int result;
	public int gems;

	public SCRetUseInviteCode() {
		op = 2403;
	}
}

public class CSAskTidings : GameAssumpsit
{
	public int status;					// 0: 只请求消息  1: 请求消息和活动
	public string uid = string.Empty;

	public CSAskTidings() {
		op = 2200;
	}
}

public class SCRetTidings : GameAssumpsit
{
	public int result;					// 0: 成功   1: 失败
	public List<LadiesTidings> tidings = new List<LadiesTidings>();
	public List<ActivityCtx> activities = new List<ActivityCtx>();

	public SCRetTidings() {
		op = 2201;
	}
}

public class CSAskPrize : GameAssumpsit
{
	public int flag;				// 状态	0 取有领取的	1: 取领取过的 2: 取全部 3: 取状态;	4: 取条件
	public string uid = string.Empty;

	public CSAskPrize() {
		op = 2300;
	}
}

public class SCRetPrize : GameAssumpsit
{
	public int result;				// 0 成功	1 失败
	public List<LaidesPrize> prizes = new List<LaidesPrize>();
	public SCRetPrize() {
		op = 2301;
	}
}

public class CSAskGetPrize : GameAssumpsit
{
	public int flag;				// 获取奖品的flag条件
	public string uid = string.Empty;

	public CSAskGetPrize() {
		op = 2302;
	}
}

public class SCRetGetPrize : GameAssumpsit
{
	public int result;				// 0: 成功    1: 失败
	public int flag;				// 获取奖品的flag条件
	public	List<ItemDesc> items = new List<ItemDesc>();

	public SCRetGetPrize() {
		op = 2303;
	}
}

public class CSAskUpdateMissionScore : GameAssumpsit
{
	public int mission;				// 任务的编号id
	public int score;				// 当前积分成绩
	public string uid = string.Empty;

	public CSAskUpdateMissionScore() {
		op = 2502;
	}
}

public class SCUpdateMissionScoreResult : GameAssumpsit
{
	public int result;				// 0: 战斗获胜	1: 战斗失败
	public int power;				// 剩余的体力
	public bool flag;				// 奖励标记
	public List<ItemDesc> gift = new List<ItemDesc>();
	public List<ItemDesc> prize = new List<ItemDesc>();

	public SCUpdateMissionScoreResult() {
		op = 2503;
	}
}

public class CSAskMissionRanking : GameAssumpsit
{
	public int mission;
	public string uid = string.Empty;

	public CSAskMissionRanking() {
		op = 2500;
	}
}

public class SCMissionRanking : GameAssumpsit
{
	public int result;				// 0：成功，1：失败
	public int mission;				// 关卡的编码
	public int srank;				// 自己的排名
	public List<LadiesMissionScore> ranking = new List<LadiesMissionScore>();

	public SCMissionRanking() {
		op = 2501;
	}
}

public class CSAskMissionInitialize : GameAssumpsit
{
	public string uid = string.Empty;

	public CSAskMissionInitialize() {
		op = 2504;
	}
}

public class SCRetMissionInitialize : GameAssumpsit
{
	public int result;				// 0：获得，1：重置
	public List<MissionStatus> info = new List<MissionStatus>();
	public List<int> outpust = new List<int>();

	public SCRetMissionInitialize() {
		op = 2505;
	}
}

public class CSAskMissionBuyTip : GameAssumpsit
{
	public int mission;				// 哪个任务记录
	public int mod;					// 1:花费重置机会提高价格	 	0 重新计算基础价格

	public CSAskMissionBuyTip() {
		op = 2506;
	}
}

public class SCRetMissionBuyTip : GameAssumpsit
{
	public int mission;				// 请求的任务编号
	public int gold;				// 消耗的goldtimes
	public int gem; 				// 消耗的gemtimes

	public SCRetMissionBuyTip() {
		op = 2507;
	}
}

public class CSAskOutpostPrize : GameAssumpsit
{
	public int outpostid;			// 据点id

	public CSAskOutpostPrize() {
		op = 2508;
	}
}

public class SCRetOutpostPrize : GameAssumpsit
{
	public List<ItemDesc> prizes = new List<ItemDesc>();

	public SCRetOutpostPrize() {
		op = 2509;
	}
}

/// <summary>
/// Two different request codes, 2601 here and 2600 in CSAskOtherLadyShopInfo, sit next to the
/// single code 2602 on SCLadyShopInfo.
/// </summary>
public class CSAskRandomLadyShopInfo : GameAssumpsit
{
	public string uid = string.Empty;			// 主账户

	public CSAskRandomLadyShopInfo() {
		op = 2601;
	}
}

public class CSAskOtherLadyShopInfo : GameAssumpsit
{
	public string uid = string.Empty;

	public CSAskOtherLadyShopInfo() {
		op = 2600;
	}
}

public class SCLadyShopInfo : GameAssumpsit
{
	public int result;
	public string uid = string.Empty;
	public string name = string.Empty;
	public int floor;				// 地面
	public int carpet;				// 地毯
	/// <summary>
	/// Both arrays are allocated at nShopMaxSlotNum (6) entries up front, so every instance has six
	/// zeroed slots before any values are set.
	/// </summary>
	public	int[] slots = new int[Common.nShopMaxSlotNum];
	public int[] price = new int[Common.nShopMaxSlotNum];

	public SCLadyShopInfo() {
		op = 2602;
	}
}

public class CSModifyShopFloor : GameAssumpsit
{
	public string uid = string.Empty;
	public int floor;

	public CSModifyShopFloor() {
		op = 2603;
	}
}

public class SCRetModifyShopFloor : GameAssumpsit
{
	public int result;				// 0 : 成功
	public int floor;				// 地面编号
	public int money;				// 消费

	public SCRetModifyShopFloor() {
		op = 2604;
	}
}

public class CSModifyShopCarpet : GameAssumpsit
{
	public string uid = string.Empty;
	public int carpet;

	public CSModifyShopCarpet() {
		op = 2605;
	}
}

public class SCRetModifyShopCarpet : GameAssumpsit
{
	public int result;
	public int carpet;
	public int money;

	public SCRetModifyShopCarpet() {
		op = 2606;
	}
}

public class CSAskAddOnlineSale : GameAssumpsit
{
	public string uid = string.Empty;
	public int indx;

	public int iid;
	public int price;				// 拍卖价格，数量是1

	public CSAskAddOnlineSale() {
		op = 2607;
	}
}

public class SCAddOnlineSaleResult : GameAssumpsit
{
	public int result;				// 0: Success 1, 2, 3...
	public int indx;
	public int iid;
	public int price;

	public int oiid;				// 之前有旧有物品也会例如返回

	public SCAddOnlineSaleResult() {
		op = 2608;
	}
}

public class CSAskOffOnlineSale : GameAssumpsit
{
	public string uid = string.Empty;
	public int indx;

	public CSAskOffOnlineSale() {
		op = 2609;
	}
}

public class SCOffOnlineSaleResult : GameAssumpsit
{
	public int result;		// 0 ： 成功   1 ： 错误
	public int indx;
	public int iid;

	public SCOffOnlineSaleResult() {
		op = 2610;
	}
}

public class CSAskBuyOnlineGoods : GameAssumpsit
{
	public string askeruid = string.Empty;		// 买方用户的uid
	public int indx;						// 物品所在的柜台索引
	public string owneruid = string.Empty;		// 物品属于谁，不能相等
	public int iid;
	public int price;						// 完成验证(判断购买者的价格和卖出者的价格是否一直，不一致不算)

	public CSAskBuyOnlineGoods() {
		op = 2611;
	}
}

public class SCBuyOnlineSaleResult : GameAssumpsit
{
	public int result;		// 0: 成功 1: 钱不够  2: 购买方的3方账户不一致  3: 出售者上架物品发生了变化
	public int indx;
	public int iid;
	public int price;
	public string oweruid = string.Empty;

	public SCBuyOnlineSaleResult() {
		op = 2612;
	}
}

public class CSAskOnlineWhoisInfo : GameAssumpsit
{
	public string uid = string.Empty;			// 主账户

	public CSAskOnlineWhoisInfo() {
		op = 2613;
	}
}

public class SCRetOnlineWhoisInfo : GameAssumpsit
{
	public int result;
	/// <summary>
	/// Sized to nShopMaxSlotNum like the arrays in SCLadyShopInfo.
	/// </summary>
	public int[] slots = new int[Common.nShopMaxSlotNum];
	public int[] price = new int[Common.nShopMaxSlotNum];

	public SCRetOnlineWhoisInfo() {
		op = 2614;
	}
}

public class CSAskOfflineWhoisInfo : GameAssumpsit
{
	public string uid = string.Empty;			// 主账户

	public CSAskOfflineWhoisInfo() {
		op = 2615;
	}
}

public class SCRetOfflineWhoisInfo : GameAssumpsit
{
	public int result;
	public int floor;				// 地面
	public int carpet;				// 地毯
	public int time;
	/// <summary>
	/// Both arrays hold nShopMaxSlotNum (6) entries from construction.
	/// </summary>
	public int[] slots = new int[Common.nShopMaxSlotNum];
	public int[] num = new int[Common.nShopMaxSlotNum];

	public SCRetOfflineWhoisInfo() {
		op = 2616;
	}
}

public class CSAskOfflineShopSale : GameAssumpsit
{
	public string uid = string.Empty;
	/// <summary>
	/// ids and num are also allocated at nShopMaxSlotNum entries.
	/// </summary>
	public int[] ids = new int[Common.nShopMaxSlotNum];
	public int[] num = new int[Common.nShopMaxSlotNum];

	public CSAskOfflineShopSale() {
		op = 2617;
	}
}

public class SCRetOfflineShopSale : GameAssumpsit
{
	public int result;
	public int time;

	public SCRetOfflineShopSale() {
		op = 2618;
	}
}

public class CSAskOfflineShopPrize : GameAssumpsit
{
	public string uid = string.Empty;

	public CSAskOfflineShopPrize() {
		op = 2619;
	}
}

public class SCRetOfflineShopPrize : GameAssumpsit
{
	public int result;
	public int param;

	public SCRetOfflineShopPrize() {
		op = 2620;
	}
}

public class CSAskABeautyLady : GameAssumpsit
{
	public string uid = string.Empty;

	public CSAskABeautyLady() {
		op = 2702;
	}
}

public class SCRetBeautyLady : GameAssumpsit
{
	public int result;			// 0 成功
	public int free;			// 自由的星数量
	public int use;				// 已经投票的星数量
	public int time;
	public string uid = string.Empty;
	public string name = string.Empty;			// 拥有者的名称
	public string avt = string.Empty;			// 拥有者的形象

	public SCRetBeautyLady() {
		op = 2703;
	}
}

public class CSAskBeautyLadyEva : GameAssumpsit
{
	public int eva;
	public string uid = string.Empty;
	public string oid = string.Empty;

	public CSAskBeautyLadyEva() {
		op = 2704;
	}
}

public class SCRetBeautyLadyEva : GameAssumpsit
{
	public int result;
	public int eva;
	public int free;
	public int time;

	public SCRetBeautyLadyEva() {
		op = 2705;
	}
}

public class CSAskJoinBeautyContest : GameAssumpsit
{
	public string uid = string.Empty;
	public string name = string.Empty;
	public string avt = string.Empty;

	public CSAskJoinBeautyContest() {
		op = 2700;
	}
}

public class SCRetJoinBeautyContest : GameAssumpsit
{
	public int result;

	public SCRetJoinBeautyContest() {
		op = 2701;
	}
}

/// <summary>
/// Carries nothing but its op code, 2706.
/// </summary>
public class CSAskLastWeenkRanking : GameAssumpsit
{
	public CSAskLastWeenkRanking() {
		op = 2706;
	}
}
