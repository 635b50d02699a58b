/// <summary>
/// 单例基类: Singleton<T>.InStance() 取得唯一的实例
/// </summary>
public class Singleton<T> where T : class, new()
{
    /// <summary>
    /// A generic class has a separate static field for each T, so every T gets its own instance.
    /// </summary>
    private static T m_Instance = null;

    public static T InStance()
    {
        if (null == m_Instance)
        {
            // The instance is created on the first call; every later call returns that same
            // object.
            m_Instance = new T();
        }
        return m_Instance;
    }
}
