// 统计点 (StatAgent.onEvent; 开始登录为 "90")
public enum EStatisticsPoint
{
    DANDELION_LOGIN_SUCC = 91,  // 登录成功
    DANDELION_LOGIN_FAIL = 92,  // 登录失败
    POINT_ATTEND_DAY = 100,     // 每月签到
}
