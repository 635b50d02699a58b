// 渠道统计事件id (StatAgent.onEvent)
public enum EChannelStatEvent
{
    BuyHeartArena3Ticket = 501, // 心跳赛 购买复活
}
