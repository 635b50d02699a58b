// 通用请求结果
public enum CommonResultDefine
{
    CRD_SUCCEED = (int)Notice.ENotice_OK,    // 成功
}
