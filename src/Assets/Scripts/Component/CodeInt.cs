/// <summary>  
/// int 值防破解类  
/// </summary>  
public class CodeInt
{
    //随机数  
    private int intRandom;

    //加密值  
    private int intCodeValue;

    public CodeInt()
    {
    }

    /// <summary>  
    /// 设置值  
    /// </summary>  
    /// <param name="intValue">int</param>  
    public void SetValue(int intValue)
    {
        // Random offset of 1 to 99 (integer Range excludes its upper bound), so the stored field
        // never equals the real value.
        intRandom = UnityEngine.Random.Range(1, 100);
        intCodeValue = intValue + intRandom;
    }

    public void SetValue(int intValue, int random)
    {
        intRandom = random;
        intCodeValue = intValue + intRandom;
    }

    /// <summary>  
    /// 获取解密后的int值  
    /// </summary>  
    /// <returns>int</returns>  
    public int GetValue()
    {
        // Reverses the offset added in SetValue.
        return intCodeValue - intRandom;
    }
}
