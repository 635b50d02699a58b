// 每日销售目标
public enum DailyMission
{
    MaxTargetNum = 3,   // 目标个数 (PlayerMissionHelper.mDailyStatus)
}
