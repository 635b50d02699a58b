// 统计事件id (StatAgent.onEvent)
public enum EAnalyse
{
    _14_Exchange_Code = 14,         // 兑换码 成功
    _15_Error_Exchange_Code = 15,   // 兑换码 失败
}
