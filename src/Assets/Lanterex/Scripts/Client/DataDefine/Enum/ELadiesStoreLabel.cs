// 商城标签
internal enum ELadiesStoreLabel
{
	ESTORE_LABEL_NONE		= 0,
	ESTORE_LABEL_COMMODITY	= 1,	//商品栏
	ESTORE_LABEL_EXCHANGE	= 2,	//兑换栏
	ESTORE_LABEL_GIFT		= 3,	//礼包栏
	/// <summary>
	/// MAX is one past GIFT. The real labels run from 1 to 3.
	/// </summary>
	ESTORE_LABEL_MAX		= 4,
}
