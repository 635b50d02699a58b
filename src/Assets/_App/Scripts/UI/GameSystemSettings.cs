/*
 * Controls whether the screen may sleep: never while on, and back to the system setting when off.
 */
using UnityEngine;

public class GameSystemSettings : MonoBehaviour
{
    //屏幕常亮
    public void OnSystemSet()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    //恢复系统的休眠设置
    public void OffSystemSet()
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }
}
