// 引擎定义
public class EngineDefine
{
    // 请求结果
    public enum eStatusCode
    {
        SUCC = (int)Notice.ENotice_OK,   // 成功
    }
}
