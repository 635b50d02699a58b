
public struct FarmBasicData
{
    public int nID;
    public string strName;
    public int nHP; //生命值
    public int nAtk; //技能伤害
    public int nMainCost; //上次带队所用的最大花费
    public int nShopLevel; //店铺等级

    /// <summary>
    /// There are six output slots, 0 to 5. Each _Rate field belongs to the material ID on the line
    /// above it.
    /// </summary>
    public int nOut_0; //产出序列[0] 材料
    public int nOut_0_Rate; //产出序列[0]，产出物比率

    public int nOut_1; //产出序列[1] 材料
    public int nOut_1_Rate; //产出序列[1]，产出物比率

    public int nOut_2; //产出序列[2] 材料
    public int nOut_2_Rate; //产出序列[2]，产出物比率

    public int nOut_3; //产出序列[3] 材料
    public int nOut_3_Rate; //产出序列[3]，产出物比率

    public int nOut_4; //产出序列[4] 材料
    public int nOut_4_Rate; //产出序列[4]，产出物比率

    public int nOut_5; //产出序列[5] 材料
    public int nOut_5_Rate; //产出序列[5]，产出物比率

    public int nVersion;
};
