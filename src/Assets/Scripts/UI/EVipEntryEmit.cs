// VIP说明界面从哪里打开 (VipEntryWindow.m_nSrc)
public enum EVipEntryEmit
{
    PayGem = 1, // 充值界面
}
