// 地图宝箱类型 (BoxPreviewWindow.SetData)
public enum EBoxType
{
    EBOX_TYPE_PRESENT = 1,  // 通关礼盒 (OutpostHelper)
    EBOX_TYPE_S = 2,        // S评价宝箱 (LevelChestHelper)
}
