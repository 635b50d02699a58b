// 请求结果
public enum EHttpResult
{
    /// <summary>
    /// Both values reuse Notice codes, so they match the server's result field.
    /// </summary>
    FORESTALL_SUC = (int)Notice.ENotice_OK,                  // 成功
    AIN_CODE_NOT = (int)Notice.ENotice_InviteCode_Invalid,   // 邀请码无效
}
