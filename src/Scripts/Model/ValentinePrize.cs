/// <summary>
/// 情人节玫瑰兑换的奖励服装
/// </summary>
public class ValentinePrize
{
    public int id;
    public int prize;       // 奖励的服装
    public int costid;      // 消耗的玫瑰(材料编号)
    public int cost;        // 消耗的数量
}
