/// <summary>
/// Reward kinds: none, gold coins (1), gems (2); EAAR_TYPE_POWERMAX follows at 3.
/// </summary>
public enum EAttireAchieveRw
{
	EAAR_TYPE_NONE		= 0,
	EAAR_TYPE_MONEY		= 1,	//金币
	EAAR_TYPE_GEM		= 2,	//宝石
	EAAR_TYPE_POWERMAX	= 3,
}
