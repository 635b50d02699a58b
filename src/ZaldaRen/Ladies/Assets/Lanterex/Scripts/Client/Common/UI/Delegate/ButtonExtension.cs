/// <summary>
/// 按钮扩展: 把点击委托绑定到按钮上, 点击时带着参数回调
/// </summary>
public static class ButtonExtension
{
    public static void SetClickEvent(this UIButton btn, ClickEvent fun, object param = null)
    {
        // Assigns rather than adds, so a later call replaces this handler. The clicked object is
        // dropped and param is passed instead.
        UIEventListener.Get(btn.gameObject).onClick = delegate { fun(param); };
    }
}
