public enum EMapUnlockCondition
{
	EMAP_UNLOCK_EVAA=1,	//服饰评估--A级别
	EMAP_UNLOCK_EVAS,	//服饰评估--S级别
	EMAP_UNLOCK_EVASS,	//服饰评估--SS级别
	EMAP_UNLOCK_EVASSS,	//服饰评估--SSS级别
	EMAP_UNLOCK_CLOTHNUM,//服饰拥有等级
	/// <summary>
	/// AUTOMAX is 6, one past CLOTHNUM. Zero matches no condition.
	/// </summary>
	EMAP_UNLOCK_AUTOMAX
}
