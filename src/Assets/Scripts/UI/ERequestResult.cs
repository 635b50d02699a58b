// 请求结果
public enum ERequestResult
{
    Pass = (int)Notice.ENotice_OK,   // 成功
}
