// 功能开放的关卡点 (与 PlayerHelper.nMaxActivePoint 比较)
public enum LimitFunctionTipID
{
    MAKECLOTHING = 10,  // 服饰制作
}
