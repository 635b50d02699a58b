// 寄售请求结果
public enum eServerError
{
    kFind = (int)Notice.ENotice_OK,  // 成功
}
