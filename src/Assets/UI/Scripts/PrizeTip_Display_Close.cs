/*
 * On press-down, tells the display tip window to run ScaleEnd and deletes that window one second
 * later, logging whether the deletion succeeded. Each press schedules its own deletion.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;     // 使用【 JObject类 】需要引用该命名空间

public class PrizeTip_Display_Close : MonoBehaviour {

    // ----- 事件回调 -----
    void OnPress(bool isDown)
    {
        if (isDown)
        {
            Base.GetInit().GetWindow("Panel-PrizeTip-Display").SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);

            Invoke("Delete_Self", 1.0f);
        }
    }

    void Delete_Self()
    {
        bool bResult = Base.GetInit().DeleteWindow("Panel-PrizeTip-Display");
        Debug.Log("炫宝赛 奖励提示删除" + bResult);
    }
}
