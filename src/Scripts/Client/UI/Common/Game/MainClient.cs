// 客户端定义
public class MainClient
{
    public class NetworkDefine
    {
        // 玩家请求结果
        public enum PlayerResult
        {
            /// <summary>
            /// Set to Notice.ENotice_OK, so a result can be compared with that notice code.
            /// </summary>
            Success = (int)Notice.ENotice_OK,    // 成功
        }
    }
}
