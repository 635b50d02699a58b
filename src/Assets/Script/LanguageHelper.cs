public partial class LanguageHelper
{
    // 通用界面 语言表id
    public class eCommon
    {
        public const int MissionTip_Title = 50140;          // 任务攻略 标题
        public const int Order_Title = 50141;               // 订单 标题
        public const int OrderDetail_Title = 50142;         // 订单详情 标题
        public const int OrderConfirm_Info1 = 50143;        // 订单确认 说明1
        public const int OrderConfirm_Info2 = 50144;        // 订单确认 说明2
        public const int OrderResult_Title = 50145;         // 订单结果 标题
        public const int OtherPlayerCounter_Title = 50146;  // 其他玩家柜台 标题
        public const int OtherPlayerCounter_Gem = 50147;    // 其他玩家柜台 宝石价格
    }
}
