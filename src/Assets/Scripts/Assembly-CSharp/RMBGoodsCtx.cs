/// <summary>
/// 人民币商品(充值宝石, 月卡)
/// </summary>
public class RMBGoodsCtx
{
    public int id;          // 商品编号(88/89: 月卡)
    public int label;       // 商品栏位, 2: 充值宝石栏
    public int price;       // 价格(分)
    public int gem;         // 获得的宝石
    public int dona;        // 赠送的宝石
    public int spring;      // 春节活动赠送的宝石
}
