// 请求超时(毫秒)
public enum TimeOutDefine
{
    NormalReqTimeOut = 10000,   // 普通请求
}
