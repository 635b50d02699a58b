/// <summary>
/// Pairs an integer type and ID with a name string.
/// </summary>
public struct Beauty_Info
{
    public int nType;
    public int nID;
    public string strName;
};
