/*
 * Two handlers for the 1v1 prize tip. PrizeTip_1v1.Close advances the 1v1 cover, plays the "end"
 * animation and deletes the window half a second later. PrizeTip_1v1_Close sends ScaleEnd to that
 * window on press-down.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;     // 使用【 JObject类 】需要引用该命名空间

public class PrizeTip_1v1 : MonoBehaviour {

    public GameObject m_Scale_Obj;


    void Close()
    {
        Base.GetInit().GetWindow("Panel-Cover-To_1v1").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);

        m_Scale_Obj.GetComponent<Animator>().Play("end");
        Invoke("ToDelete", 0.5f);
    }

    void ToDelete()
    {
        Base.GetInit().DeleteWindow("Panel-PrizeTip-1v1");
    }
}



public class PrizeTip_1v1_Close : MonoBehaviour {

    // ----- 事件回调 -----
    void OnPress(bool isDown)
    {
        if (isDown)
        {
            Base.GetInit().GetWindow("Panel-PrizeTip-1v1").SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);
        }
    }
}
