// 登录方式 (CommonData.iPlatform)
public enum ELoginPlatform
{
    ELP_RSSP = 1,   // 平台账号
}
