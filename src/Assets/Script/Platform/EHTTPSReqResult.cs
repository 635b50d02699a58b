// 平台相关请求结果
public enum EHTTPSReqResult
{
    HRES_SUCCEED = (int)Notice.ENotice_OK,   // 成功
}
