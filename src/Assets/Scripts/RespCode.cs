// 请求结果
public enum RespCode
{
    /// <summary>
    /// Equal to Notice.ENotice_OK, so server result ints compare to it directly.
    /// </summary>
    RESPO_SUCCESS = (int)Notice.ENotice_OK,  // 成功
}
