// 请求结果
public enum ROError
{
    OK = (int)Notice.ENotice_OK,             // 成功
    Err_Beauty_CanNot_Eva_Self = 49,    // 不能评价自己
    Err_Beauty_CanNot_Eva_Same = 50,    // 不能重复评价同一人
    Err_Beauty_Not_Open = 51,           // 评选赛未开放
}
