/*
 * Handles the daily stamina reward. The info request just forwards the reply without storing
 * anything. The claim request overwrites the player's power with the reply's value and sends a
 * stat event chosen by local hour. Hours 12–13, 18–19 and 21–22 each send their own event, so
 * 18:30 falls in the second window. Other hours send none, and the callback always receives the
 * reply.
 */
using System;
using Newtonsoft.Json.Linq;

public class DailyPowerHelper : Singleton<DailyPowerHelper>
{
    public void OnAskDailyPowerInfo(Action<JObject> cb)
    {
        CSAskDailyPowerInfo data_obj = new CSAskDailyPowerInfo();
        UnityHttpHelper.InStance().PostLit(data_obj, 0x2710, delegate (JObject resp) {
            int result = (int) resp["result"];
            if (result == 2)
            {
            }
            if (cb != null)
            {
                cb(resp);
            }
        }, false);
    }

    public void OnAskGetDailyPower(Action<JObject> cb)
    {
        CSAskDailyPowerGet data_obj = new CSAskDailyPowerGet();
        UnityHttpHelper.InStance().Post(data_obj, 0x2710, delegate (JObject resp) {
            int result = (int) resp["result"];
            if (result == 2)
            {
                int power = (int) resp["power"];
                Singleton<PlayerHelper>.InStance().SetPower(power);
                DateTime now = DateTime.Now;
                if ((now.Hour >= 12) && (now.Hour <= 13))
                {
                    StatAgent.onEvent(0x31.ToString());
                }
                else if ((now.Hour >= 0x12) && (now.Hour <= 0x13))
                {
                    StatAgent.onEvent(0x30.ToString());
                }
                else if ((now.Hour >= 0x15) && (now.Hour <= 0x16))
                {
                    StatAgent.onEvent(50.ToString());
                }
            }
            if (cb != null)
            {
                cb(resp);
            }
        });
    }
}
