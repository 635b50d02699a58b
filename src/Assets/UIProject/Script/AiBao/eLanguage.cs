// 寄售/衣柜界面 语言表id (LanguageHelper.FindLanguage)
public enum eLanguage
{
    UI_CHECKWINDOW_TITLE = 50130,       // 寄售 标题
    UI_CHECK_ELEMENT_PRICE = 50131,     // 寄售价格
    UI_CHECK_TIP_TITLE = 50132,         // 寄售确认 提示
    UI_CHECK_TIP_CONFIRM_BTN = 50133,   // 确定
    UI_CHECK_TIP_CANCEL_BTN = 50134,    // 取消
    UI_CLOTHING_TITLE = 50135,          // 衣柜 标题
    UI_CHANGEEXIT_TITLE = 50136,        // 退出换装 标题
}
