using System;
using UnityEngine;

/// <summary>
/// 日志信息控制器
/// </summary>
public class DebugLogManager
{
    /// <summary>
    /// This gates only the overloads that take a context, plus LogError and LogWarning. Log(object)
    /// and Log(Exception) always write.
    /// </summary>
    public static bool EnableLog = false;

    /// <summary>
    /// 日志记录
    /// </summary>
    /// <param name="message"></param>
    public static void Log(object message)
    {
        // The "GLog:" prefix lets these lines be filtered in the console.
        Debug.Log("GLog:" + message);
    }

    /// <summary>
    /// 异常日志
    /// </summary>
    /// <param name="e"></param>
    public static void Log(Exception e)
    {
        Log(e.Message + " --" + e.StackTrace);
    }

    /// <summary>
    /// 日志记录
    /// </summary>
    /// <param name="message"></param>
    /// <param name="context"></param>
    public static void Log(object message, UnityEngine.Object context)
    {
        if (DebugLogManager.EnableLog)
        {
            UnityEngine.Debug.Log(message, context);
        }
    }

    /// <summary>
    /// 错误日志
    /// </summary>
    /// <param name="message"></param>
    public static void LogError(object message)
    {
        // Passes a null context but still goes through the EnableLog check.
        DebugLogManager.LogError(message, null);
    }

    /// <summary>
    /// 错误日志
    /// </summary>
    /// <param name="message"></param>
    /// <param name="context"></param>
    public static void LogError(object message, UnityEngine.Object context)
    {
        if (DebugLogManager.EnableLog)
        {
            UnityEngine.Debug.LogError(message, context);
        }
    }

    /// <summary>
    /// 错误警告
    /// </summary>
    /// <param name="message"></param>
    public static void LogWarning(object message)
    {
        DebugLogManager.LogWarning(message, null);
    }

    /// <summary>
    /// 错误警告
    /// </summary>
    /// <param name="message"></param>
    /// <param name="context"></param>
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        if (DebugLogManager.EnableLog)
        {
            UnityEngine.Debug.LogWarning(message, context);
        }
    }
}
