// 统计事件id (StatAgent.onEvent)
public enum EStatEventId
{
    ESTATID_ENLIVEN_PRIZED_30 = 201,            // 领取活跃度奖励 30
    ESTATID_ENLIVEN_PRIZED_60 = 202,            // 领取活跃度奖励 60
    ESTATID_ENLIVEN_PRIZED_100 = 203,           // 领取活跃度奖励 100
    ESTATID_ENLIVEN_MAPMISSION_FINISH = 211,    // 活跃度: 完成关卡
    ESTATID_ENLIVEN_CLOTHMAKE = 212,            // 活跃度: 制作服饰
    ESTATID_ENLIVEN_DSALEMISSION_FINISH = 213,  // 活跃度: 完成每日销售
    ESTATID_ENLIVEN_ORDERMISSION_FINISH = 214,  // 活跃度: 完成订单
    ESTATID_ENLIVEN_SHARE = 215,                // 活跃度: 分享
    ESTATID_ENLIVEN_MAGICROOM_HAEXE = 216,      // 活跃度: 魔法屋
    ESTATID_ENLIVEN_HEARTARENA_FINISH = 217,    // 活跃度: 完成心跳赛
    ESTATID_ENLIVEN_MAPMISSION_SEVA = 218,      // 活跃度: 关卡S评价
    ESTATID_INVEST_SUCC_ONE = 221,              // 投资成功 第1次
    ESTATID_INVEST_SUCC_TWO = 222,
    ESTATID_INVEST_SUCC_THREE = 223,
    ESTATID_INVEST_SUCC_FOUR = 224,
    ESTATID_INVEST_SUCC_FIVE = 225,
}
