/*
 * 材料品阶，制作服饰时用不同稀有度的材料，可以获得稀有度较高的服饰
 * 材料品阶共有6阶
 * 白色（1阶）
 * 绿色（2阶）
 * 蓝色（3阶）
 * 紫色（4阶）
 * 橙色（5阶）
 * 金色（6阶）
 */
public enum EMaterialLv
{
	/// <summary>
	/// Each value equals its tier number, 1 to 6. Zero is not a tier.
	/// </summary>
	EMaterial_LV_White	= 1,
	EMaterial_LV_Green	= 2,
	EMaterial_LV_Blue	= 3,
	EMaterial_LV_Purple	= 4,
	EMaterial_LV_Orange	= 5,
	EMaterial_LV_Gold	= 6
}
