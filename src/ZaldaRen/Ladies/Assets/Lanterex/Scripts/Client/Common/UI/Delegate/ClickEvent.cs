/// <summary>
/// 点击委托，可绑定到各个预案的按钮点击事件
/// </summary>
/// <param name="obj"></param>
public delegate void ClickEvent(object obj);
