// 统计事件id (StatAgent.onEvent)
public enum EStatisticsDefine
{
    ESTA_MISSION_GIFT_ONE = 301,    // 领取关卡礼包 第1档
    ESTA_MISSION_GIFT_TWO = 302,
    ESTA_MISSION_GIFT_THREE = 303,
    ESTA_MISSION_GIFT_FOUR = 304,
    ESTA_MISSION_GIFT_FIVE = 305,
    ESTA_MISSION_GIFT_SIX = 306,
    ESTA_MAGICROOM_FREEMI = 311,    // 魔法屋 免费/付费 迷
    ESTA_MAGICROOM_PAYMI = 312,
    ESTA_MAGICROOM_FREEME = 313,    // 魔法屋 免费/付费 梦
    ESTA_MAGICROOM_PAYME = 314,
    ESTA_MAGICROOM_FREEHA = 315,    // 魔法屋 免费/付费 幻
    ESTA_MAGICROOM_PAYHA = 316,
    ESTA_LUCKYROUL_DRAW = 321,      // 幸运转盘 免费抽
    ESTA_LUCKYROUL_LIMITDRAW = 322, // 幸运转盘 付费抽
    ESTA_LUCKYROUL_TENDRAW = 323,   // 幸运转盘 十连抽
}
