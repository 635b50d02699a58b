// 界面参数
public class Param
{
    /// <summary>
    /// 300 pixels become about 0.3125 world units.
    /// </summary>
    public const float m_ftFormPixelToWorld = 0.001041667f;    // 像素到世界坐标的换算(2/1920)
}
