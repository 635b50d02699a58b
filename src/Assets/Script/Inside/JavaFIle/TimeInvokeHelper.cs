/*
 * Restores power on a repeating timer. CreateInstance puts this component on one GameObject that
 * survives scene loads, Initialize schedules PowerRecover, and Clear cancels it. On each tick
 * below the maximum, the server is asked to commit power plus one, and the local value changes
 * only as the server replies.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// 计时器: 每 Common.nPowerRecoverTime 秒恢复一点体力, 并提交服务器
/// </summary>
public class TimeInvokeHelper : MonoBehaviour
{
    private static TimeInvokeHelper m_Instance = null;

    public static TimeInvokeHelper CreateInstance()
    {
        // Unity's == also reports a destroyed object as null, so a destroyed helper is replaced by
        // a new one.
        if (m_Instance == null)
        {
            GameObject obj = new GameObject("TimeInvokeHelper");
            GameObject.DontDestroyOnLoad(obj);
            m_Instance = obj.AddComponent<TimeInvokeHelper>();
        }
        return m_Instance;
    }

    // 生成计时器
    public void Initialize()
    {
        // The first call comes after one full interval, not at once; the method is found by its
        // name, so renaming PowerRecover stops the timer.
        InvokeRepeating("PowerRecover", Common.nPowerRecoverTime, Common.nPowerRecoverTime);
    }

    // 清除所有计时器
    public void Clear()
    {
        CancelInvoke();
    }

    void PowerRecover()
    {
        PlayerHelper player = Singleton<PlayerHelper>.InStance();
        if (player.GetPower() >= player.GetPowerMax())
        {
            return;
        }
        CSAskCommitPowerRecover req = new CSAskCommitPowerRecover();
        req.uid = player.mUID;
        req.power = player.GetPower() + 1;
        UnityHttpHelper.InStance().PostLit(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == 2)
            {
                // The power is set to the value the server sends back, and only when the result is
                // 2; any other result leaves the local power unchanged.
                player.SetPower((int)resp["power"]);
            }
        }, false);
    }
}
