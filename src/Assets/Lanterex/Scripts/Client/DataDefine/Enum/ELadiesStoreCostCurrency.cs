internal enum ELadiesStoreCostCurrency
{
	/// <summary>
	/// Numbering starts at 1, so a zero (default) value matches no currency.
	/// </summary>
	ESTORECOST_GOLD = 1,	//金币
	ESTORECOST_GEM	= 2,	//宝石
	ESTORECOST_STAR = 3,	//友情点数
	ESTORECOST_RMB  = 4,	//人民币
}
