/// <summary>
/// 店铺装修条目: 地面或地毯(另一个为0), 及其模板信息
/// </summary>
public class ShopRefit
{
    public int nFloorID;
    public int nCarpetID;
    public ShopHelper.ShopBeautyElementTle refitInfo;
}
