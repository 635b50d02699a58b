/// <summary>
/// 定时器每秒回调 (TimerManager)
/// </summary>
public delegate void TimerEvent();
