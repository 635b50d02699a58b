// 购买结果
public enum ERC
{
    PURCHASE_SUCCESS = (int)Notice.ENotice_OK,   // 购买成功
}
