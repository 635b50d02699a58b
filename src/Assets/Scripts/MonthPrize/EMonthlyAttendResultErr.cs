// 月签到结果
public enum EMonthlyAttendResultErr
{
    /// <summary>
    /// Same value as Notice.ENotice_OK, the server result 2.
    /// </summary>
    EMONTHLY_ATTEND_RESULT_SUCCESS = (int)Notice.ENotice_OK, // 签到成功
}
