// 开启新功能引导的关卡 (MissionPoint.nMissionID)
public enum NModePointID
{
    ID_GIRL_STATUS = 2,         // 人物状态 (Panel-Cover-Mission-2)
    ID_ATTIRE_MAKE = 4,         // 服饰制作
    LEVEL_PRIZE = 7,            // 等级奖励
    ACHIEVE = 8,                // 成就
    AVT_SUIT = 10,              // 服饰制作引导 (衣柜 连衣裙)
    ID_ATTIRE_COLLECTION = 12,  // 心跳赛
    CASH_SHOP = 14,             // 自己的店铺
    COIN_BANK = 16,             // 存钱罐
    SUIT = 18,                  // 套装成就
    LUCKY_ROLL = 20,            // 幸运转盘
    WITCH_ACTIVITY = 22,        // 活动
    MENOY_TREE = 24,            // 摇钱树
    SUMMER_GAMING = 26,         // 魔法屋
}
