// 下载流程统计事件id (StatAgent.onEvent)
public enum E_AsyncStatId
{
    EDS_SERVERERROR = 701,  // 取服务器配置失败
    EDS_DBVERSION = 702,    // 数据库版本检查
}
