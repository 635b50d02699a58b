/// <summary>
/// 当前提示框的类型
/// </summary>
public enum EUI_Type
{
    #region 免费兑换
    /// <summary>
    /// Values rise by one per member from here: 0 through 15 at Gaming_Gem.
    /// </summary>
    FreeChange = 0,
    #endregion
    #region 任务更换（豪赌）
    MissionChange,
    #endregion
    #region 换一换（选美）
    Beauty,
    #endregion
    #region 展示（豪赌）
    Display,
    #endregion
    #region 用主题（豪赌）
    Theme,
    #endregion
    #region 挑战
    PK,
    #endregion
    #region 兑换（直接消耗，不可再得）
    /// <summary>
    /// 当日
    /// </summary>
    Exchange_Day,
    /// <summary>
    /// 永久
    /// </summary>
    Exchange_Forever,
    #endregion
    #region 购买
    Buy_Local,
    Buy_Net,
    #endregion
    #region 快速购买
    QuickBuy_Gold,
    QuickBuy_Gem,
    QuickBuy_Power,
    #endregion
    #region 游戏（豪赌）
    Gaming_Gold,
    Gaming_CrazyGold,
    Gaming_Gem,
    #endregion
    #region 商店
    /// <summary>
    /// Set explicitly to 17, so 16 belongs to no member; later values run 18 up to FailTip_Gem at
    /// 26.
    /// </summary>
    Mall_Commend = 17,
    Mall_Buy,
    Mall_Exchange,
    Mall_Present,
    #endregion
    #region 不足提示
    PayTip_Gold,
    PayTip_Gem,
    PayTip_Power,
    #endregion
    #region 提交
    FailTip_Free,
    FailTip_Gold,
    FailTip_Gem,
    #endregion
}
/// <summary>
/// Close modes: Small is 0, Full is 1, and All is set to 3.
/// </summary>
public enum E_CloseType
{
    Small,
    Full,
    All = 3,
}
/// <summary>
/// Each value matches its button count: 0, 1 or 2.
/// </summary>
public enum E_CueType
{
    /// <summary>
    /// 没有按钮
    /// </summary>
    NoneButton = 0,
    /// <summary>
    /// 一个按钮
    /// </summary>
    OneButton,
    /// <summary>
    /// 两个按钮
    /// </summary>
    TwoButton
}
