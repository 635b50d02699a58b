/// <summary>
/// 页码信息: 当前页/最大页 (PageLogic.SetPage)
/// </summary>
public class PageNumInfo
{
    public int nCurPage;
    public int nMaxPage;
}
