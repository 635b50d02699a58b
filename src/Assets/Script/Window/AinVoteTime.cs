// 评选赛 恢复一颗投票星的时间(秒)
public enum AinVoteTime
{
    ResetTime = 1800,
}
