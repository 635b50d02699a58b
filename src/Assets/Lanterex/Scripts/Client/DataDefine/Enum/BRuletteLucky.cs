/// <summary>
/// Six luck grades, Pathetic (0) up to Great (5); MAX is 6.
/// </summary>
public enum BRuletteLucky
{
	BRulette_Lucky_Pathetic	= 0,
	BRulette_Lucky_Badly	= 1,
	BRulette_Lucky_Normal	= 2,
	BRulette_Lucky_OK		= 3,
	BRulette_Lucky_Well		= 4,
	BRulette_Lucky_Great	= 5,
	BRulette_Lucky_MAX		= 6,
}
