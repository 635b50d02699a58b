/*
 * One reward tier for total payment: the total it needs and the items it grants.
 */
using System.Collections.Generic;

/// <summary>
/// 情人节累计充值礼包
/// </summary>
public class ValentinePayGift
{
    public int id;
    public int pay;                                     // 需要的累计充值(分)
    public List<ItemDesc> gift = new List<ItemDesc>();
}
