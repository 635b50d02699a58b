// 请求结果状态
public enum ECSResultState
{
    ECS_RESULT_OK = (int)Notice.ENotice_OK,                                          // 成功
    /// <summary>
    /// Equals server result 23, the same code as Notice's offline-shop timing error.
    /// </summary>
    ECS_RESULT_COMM_PRIZING_LASTTIME = (int)Notice.ENotice_OfflineShop_NotPrizeTime, // 还没到领取的时间(param 为剩余秒数)
}
