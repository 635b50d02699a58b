// 协议结果
public enum Protocol
{
    Success_Res = (int)Notice.ENotice_OK,    // 成功
}
