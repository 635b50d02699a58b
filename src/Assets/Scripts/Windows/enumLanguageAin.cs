// 自己的店铺 语言表id (LanguageHelper.FindLanguage)
public enum enumLanguageAin
{
    ShopName = 50120,               // 店铺名称
    ShopVipLimit = 50121,           // VIP等级不足
    AinShopAttireInfoTitle = 50122, // 服饰信息 标题
    ShopTle_ActiveLabel = 50123,    // 服饰开放 前缀
    ShopTle_ActiveLabel1 = 50124,   // 服饰开放 后缀
}
