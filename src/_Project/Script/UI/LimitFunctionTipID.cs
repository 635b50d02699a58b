// 功能开放的关卡点 (与 PlayerHelper.nMaxActivePoint 比较)
public enum LimitFunctionTipID
{
    MAKECLOTHING = 2,   // 服饰制作 (第一个任务点之后)
}
