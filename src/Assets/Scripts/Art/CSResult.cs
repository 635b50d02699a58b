// 请求结果
public enum CSResult
{
    SUCCESS = (int)Notice.ENotice_OK,    // 成功
}
