// 场景编号 (Application.LoadLevel)
public enum ELevelName
{
    eLevelName_OPEN_MOVIE = 0,  // 片头动画(MoviePlay), 之后进入读取场景
}
