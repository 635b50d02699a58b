// 评选赛 领取奖励需要投出的星数
public enum AinGetTargetUseNum
{
    UseNum = 20,
}
