// 服务器返回码(result), GameData.ShowNotice 据此提示
public enum Notice
{
    ENotice_Failed = 1,                         // 操作失败
    ENotice_OK = 2,                             // 成功
    ENotice_err_msg_illegal = 3,                // 无效的请求报文（解包失败）
    ENotice_err_msg_anotherlogin = 4,           // 同名用户异地登录
    ENotice_err_msg_ver = 5,                    // 服务端版本号比客户端请求版本号大
    ENotice_Login_ApkInvalid = 6,               // 登陆失败, APK无效
    // 7: 登录时尚未创建人物(StartWindow 打开 Panel-UserName)
    ENotice_err_msg_ope = 8,                    // 非法操作码
    ENotice_err_msg_cmd = 9,                    // 非法指令
    ENotice_err_msg_paras = 10,                 // 参数错误
    ENotice_Server_Maintaining = 11,            // 服务器维护中
    ENotice_NotEnoughtGold = 12,                // 金币不足
    ENotice_NotEnoughGems = 13,                 // 宝石不够
    ENotice_NotEnoughPower = 14,                // 体力不足
    ENotice_NotEnoughStar = 15,                 // 星星素材不足
    ENotice_NotEnough_Material = 16,            // 素材不足
    ENotice_PowerByNoTimes = 17,                // 今日体力购买次数已用完
    ENotice_Store_InvalidIID = 18,              // 非法的商城物品索引ID
    ENotice_Activities_NotAtTime = 19,          // 活动时间未到
    ENotice_PrizeCenter_NoPrize = 20,           // 奖励中心无数据
    ENotice_ExchangeCode_TypeInvalid = 21,      // 兑换码无效
    ENotice_ExchangeCode_TypeOnlyOncePLady = 22,// 兑换码只能用一次
    ENotice_OfflineShop_NotPrizeTime = 23,      // 还没到领取的时间
    // 24: 奖励已领取(Prize_Element 自行提示)
    ENotice_OnlineGoods_RandomShopFaild = 25,   // 其他玩家还没有开店
    ENotice_Challenge_NoFreePt = 26,            // 今天的挑战次数用完了
    ENotice_ChalleageMustSetAvts = 27,          // 挑战前必须先设置自己的装扮
    ENotice_InviteCode_Invalid = 28,            // 邀请码无效
    ENotice_InviteCode_MustOther = 29,          // 不能使用自己的邀请码
    ENotice_InviteCode_UseTooMuch = 30,         // 邀请码已达最大使用次数
    ENotice_InviteCode_UseTooMore = 31,         // 使用邀请码次数已达到上限
    ENotice_InviteCode_RepeatUse = 32,          // 不能重复使用邀请码
    ENotice_DailyExchange_InvalidTheme = 0x21,  // 兑换主题数据已过期
    ENotice_DailyExchange_HashChanged = 0x22,   // 今日已兑换
    ENotice_Heart_InvalidOpt = 35,              // 心跳赛 非法操作
    ENotice_Heart_AreaBusy = 36,                // 竞技繁忙
    ENotice_Heart_SearchFailed = 37,            // 没有搜寻到对手
    ENotice_Heart_InvalidToken = 38,            // 非法的通行令牌
    ENotice_Heart_NoArena = 39,                 // 比赛已结束
    ENotice_Heart_InvalidMinPrizeScore = 40,    // 领奖未达到要求最低连胜
    ENotice_Heart_StillAlive = 41,              // 玩家仍存活
    ENotice_Heart_MustAlive = 42,               // 玩家需要复活
    ENotice_HeartArena_NoLadies = 43,           // 心跳赛无玩家
    ENotice_Spring_NotEnoughRedPaper = 44,      // 红纸不足
    ENotice_Valentine_NotEnoughRose = 45,       // 玫瑰不足
    ENotice_Valentine_GetPayGiftMoreMoney = 46, // 充值金额不够
    ENotice_Valentine_PayGiftHasGet = 47,       // 不能重复领取
    ENotice_Game_ResUpdate = 48,                // 版本检查: 需要更新资源包
}
