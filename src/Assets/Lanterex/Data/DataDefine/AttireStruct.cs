
/// <summary>
/// One ID per slot: seven garments, eight decorations, then eyes, mouth and tattoo. Because this is
/// a struct, assigning it copies all eighteen IDs.
/// </summary>
public struct AvtData //服饰拥有值
{
    public int nHair_ID;        //发型
    public int nCoat_ID;        //大衣
    public int nUpDress_ID;        //上衣
    public int nDownDress_ID;        //下衣
    public int nOnePieceDress_ID;        //连衣裙
    public int nStocking_ID;        //袜子
    public int nShoes_ID;        //鞋子      
    /////////////////////////////////////////////////////////////
    public int nDeck_Head_ID;        //装饰－发饰
    public int nDeck_Ear_ID;        //装饰－耳饰
    public int nDeck_Neck_ID;        //装饰－颈饰
    public int nDeck_Hand_ID;        //装饰－手饰
    public int nDeck_Middle_ID;        //装饰－胸针
    public int nDeck_Leg_ID;        //装饰－脚链
    public int nDeck_Other_ID;        //装饰－其它
    public int nDeck_Bag_ID;        //装饰－背包
    /////////////////////////////////////////////////////////////
    public int nEye_ID;        //脸部－眼睛
    public int nMouth_ID;        //嘴部－表情
    public int nTattoo_ID;        //身体－纹身
};
