/// <summary>
/// 订单完成结果: 订单编号, 结果(0: 失败 1: 成功)
/// </summary>
public class OrderResult
{
    public int nID;
    public int nResult;
}
