/// <summary>
/// 春节活动可兑换的套装: 套装中的服装及各自消耗的材料数量
/// </summary>
public class SpringFestSuit
{
    public int id;
    public string name = string.Empty;
    /// <summary>
    /// Empty arrays by default, so a suit that was never filled gives Length 0 rather than null.
    /// </summary>
    public int[] cloth = new int[0];
    public int[] cost = new int[0];
}
