/*
 * Category button: a click opens a loading cover, and 1.45 s later the entry panel is replaced by
 * the suit achievement window, with m_nType passed as the label to show.
 */
using UnityEngine;

public class SuitAchieve_Type : MonoBehaviour
{
    public int m_nType;
    void Start()
    {
    }

    void OnClick()
    {
        SmallLoading.GetInit().Open(1.5f);
        Invoke("EventFun", 1.45f);
    }

    void EventFun()
    {
        Base.GetInit().GetWindow("Panel-SuitAchieve_Entry").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-SuitAchieve_Entry");
        Base.GetInit().GetWindow("Panel-SuitAchieveWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-SuitAchieveWindow").SendMessage("Reset", m_nType, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-SuitAchieve").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }
}
