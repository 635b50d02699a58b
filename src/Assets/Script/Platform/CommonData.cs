// 全局状态
public class CommonData
{
    /// <summary>
    /// Every field is static, so its value lasts for the whole run and across scene loads until
    /// some code sets it again.
    /// </summary>
    public static bool bIsUpdate = false;               // 资源是否已更新(进入过读取场景)
    public static bool bGameLogIn = false;              // 是否已登录游戏服务器
    public static bool bPlatformLogIn = false;          // 是否已登录平台账号
    public static bool isChangle = false;               // 是否切换了平台账号(重进后自动登录)
    /// <summary>
    /// Compared against (int)ELoginPlatform.ELP_RSSP, which is 1; the value 0 has no member in that
    /// enum.
    /// </summary>
    public static int iPlatform = 0;                    // 登录方式 0: 游客 1: 平台账号(ELoginPlatform.ELP_RSSP)
    public static string strUserID = string.Empty;      // 平台账号id
    public static bool bGet1v1TicketInfo = false;       // 是否已取得心跳赛门票信息
    public static string dwonResKey = "_DownRes";       // 章节资源下载状态在PlayerPrefs中的键后缀
}
