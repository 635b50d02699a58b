// 统计事件id (StatAgent.onEvent, 带数值)
public enum EStatMiscName
{
    EMNAME_GOLD_QUERY = 401,    // 任务获得金币
    EMNAME_MATERIALBACK = 402,  // 任务返还材料
}
