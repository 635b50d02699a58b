
/// <summary>
/// Material record: name, info text, origin, version, owned count and a byte new-item flag.
/// </summary>
public struct MaterialBasicData
{
    public int nID;
    public string strName;
    public string strInfo; //基本信息
    public int nProducingArea; //产地
    public int nVersion;
    public int nNum; //拥有数目
    public byte byNew; //新进物件
};
