// Stand-in for the analytics and platform SDK (the 360 SDK) that the game calls through StatAgent.
// It records every event and sends nothing. The platform's answers come back as Unity messages to the
// object named in the call, as the SDK's do: sign-in is refused, a payment is never made, a share is reported done.
using System.Collections.Generic;
using UnityEngine;

public static class StatAgent
{
    public enum EventId { WORLD_MAP_1V1_MATCH = 1 }
    public const int buygold = 2;
    public const int buypower = 3;

    /// <summary>Every call made, as "Method:arg,arg".</summary>
    public static readonly List<string> Recorded = new List<string>();
    static void Record(string name, params object[] args) { Recorded.Add(name + ":" + string.Join(",", args)); }

    /// <summary>Answers the SDK's caller by a message to the object of that name, a frame later.</summary>
    static void Answer(string objectName, string method, string msg)
    {
        Engine.Later(0f, () => GameObject.Find(objectName)?.SendMessage(method, msg, SendMessageOptions.DontRequireReceiver));
    }

    public static void onEvent(string eventId) { Record("onEvent", eventId); }
    public static void onEvent(string eventId, string label, int value) { Record("onEvent", eventId, label, value); }
    public static void EntryScene(string scene) { Record("EntryScene", scene); }
    public static void QuitScene(string scene) { Record("QuitScene", scene); }
    public static void startLevel(string level) { Record("startLevel", level); }
    public static void finishLevel(string level) { Record("finishLevel", level); }
    public static void failLevel(string level) { Record("failLevel", level); }
    public static void PayAgent(double price, string goodsId, int count, int rmb, int channel) { Record("PayAgent", price, goodsId, count, rmb, channel); }

    public static void Login_360(string objectName)
    {
        Record("Login_360", objectName);
        Answer(objectName, "onLoginFailed", "sign-in is not available");
    }
    public static void Pay_360(int amountMoney, int goodsId, int count, string goodsName, string objectName)
    {
        Record("Pay_360", amountMoney, goodsId, count, goodsName, objectName);
        Answer(objectName, "onBuyFailure", "payment is not available");
    }
    public static void Pay_360(int amountMoney, int goodsId, int count, string objectName)
    {
        Pay_360(amountMoney, goodsId, count, "", objectName);
    }
    public static void OpenShare(string title, string content, string url, string picPath, string objectName)
    {
        Record("OpenShare", title, content, url, picPath, objectName);
        Answer(objectName, "onShareSuccess", "shared");
    }
}
