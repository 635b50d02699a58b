
/// <summary>
/// Helper record: unlock and engage prices, HP, attack, version, and a byte unlock flag.
/// </summary>
public struct HelperBasicData
{
    public int nID;
    public string strName;
    public int nUnlockPrice;
    public int nEngagePrice;
    public int nHP; //生命值
    public int nAtk; //技能伤害，等级经验加成
    public int nVersion;
    public byte byLock; //是否解锁
};
