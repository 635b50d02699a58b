// 评选赛 可积累的投票星数上限
public enum AinMaxVoteCount
{
    MaxCount = 10,
}
