// 抽奖请求结果
public enum EREQ_RESULT
{
    RET_SUCCESS = (int)Notice.ENotice_OK,    // 成功
}
