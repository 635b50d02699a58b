// 充值统计事件id (StatAgent.onEvent)
public enum EMoneyPackPayType
{
    EMoneyPackType_FirstPay = 601,          // 首次充值
    EMoneyPagkType_MonthCardDaHui = 602,    // 月卡
    EMoneyPagkType_Month50CardDaHui = 603,  // 50元月卡
}
