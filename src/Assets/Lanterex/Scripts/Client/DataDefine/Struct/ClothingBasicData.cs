
/// <summary>
/// Clothing record: six material inputs with counts, a making cost, sale trigger count, main and
/// helper values, sale price, version, and nNum and nCurSaleNum for shelf stock and sold count.
/// </summary>
public struct ClothingBasicData
{
    public int nID;
    public string strName;
    /// <summary>
    /// First of six slots; each nInput_k pairs with the count in nInput_k_Num.
    /// </summary>
    public int nInput_0; //制作所需的材料ID
    public int nInput_0_Num;
    public int nInput_1; //制作所需的材料ID
    public int nInput_1_Num;
    public int nInput_2; //制作所需的材料ID
    public int nInput_2_Num;
    public int nInput_3; //制作所需的材料ID
    public int nInput_3_Num;
    public int nInput_4; //制作所需的材料ID
    public int nInput_4_Num;
    public int nInput_5; //制作所需的材料ID
    public int nInput_5_Num;
    public int nCost; //制作所需的花费
    public int nDestSaleNum; //销售触发需要的数目				
    public int nMainAdd; //主打角色
    public int nHelperAdd; //次打角色
    public int nSalePrice; //制作后材料出售的价格
    public int nVersion;
    public int nNum; //货架上已经摆放的数目
    public int nCurSaleNum; //货架上已经摆销售掉的数目
};
