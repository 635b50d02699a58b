/*
 * Keeps named per-second countdowns on one lazily created scene object. AddOnTimer registers a
 * name with a starting count and an optional callback, and a single repeating invoke ticks every
 * registered timer once per second. GetTimerVal reads the remaining count, and DeleteTimer removes
 * a timer, stopping the tick when none remain.
 */
using System.Collections.Generic;

using UnityEngine;

public class TimerManager : MonoBehaviour
{
    private bool isRepeating = false;
    private Dictionary<string, int> TimerDictionarys = new Dictionary<string, int>();
    private Dictionary<string, TimerEvent> TimerEvents = new Dictionary<string, TimerEvent>();
    private static TimerManager pInit = null;
    public static TimerManager GetInit()
    {
        // Creates the hosting GameObject on the first call; later calls return the same component.
        if (pInit == null)
        {
            GameObject manager = new GameObject("TimerManager");
            pInit = manager.AddComponent<TimerManager>();
        }
        return pInit;
    }
    /// <summary>
    /// 添加定时管理
    /// </summary>
    /// <param name="name"></param>
    /// <param name="val"></param>
    public void AddOnTimer(string name, int val, TimerEvent tEvent = null)
    {
        // A name that is already registered is ignored, so its count and callback are not reset.
        if (!TimerDictionarys.ContainsKey(name))
        {
            TimerDictionarys.Add(name, val);
            TimerEvents.Add(name, tEvent);
            if (!isRepeating && TimerDictionarys.Count > 0)
            {
                isRepeating = true;
                // With zero delay the first tick runs right away: a timer added with 3 reads 2 at
                // once, then 1, then 0, and then stays at 0.
                InvokeRepeating("TimerEvent_1", 0, 1);
            }
        }
    }
    public int GetTimerVal(string name)
    {
        // Throws KeyNotFoundException for a name that is not registered.
        return TimerDictionarys[name];
    }
    /// <summary>
    /// 删除定时器
    /// </summary>
    /// <param name="name"></param>
    public void DeleteTimer(string name)
    {
        TimerDictionarys.Remove(name);
        TimerEvents.Remove(name);
        if (TimerDictionarys.Count == 0)
        {
            CancelInvoke("TimerEvent_1");
            isRepeating = false;
        }
    }
    private void TimerEvent_1()
    {
        // The keys are copied first because a callback may delete timers during the loop; timers
        // removed that way are skipped by the check below.
        List<string> kList = new List<string>(TimerDictionarys.Keys);
        for (int i = 0; i < kList.Count; i++)
        {
            string key = kList[i];
            if (!TimerDictionarys.ContainsKey(key))
            {
                continue;
            }
            TimerDictionarys[key]--;
            if (TimerDictionarys[key] < 0)
            {
                TimerDictionarys[key] = 0;
            }
            // The callback keeps running every second even after the count has reached 0.
            if (TimerEvents[key] != null)
            {
                TimerEvents[key]();
            }
        }
    }
}
