/*
 * A click activates the mission tip window and then sends it Reset, so its dialogue text and
 * scroll limits are rebuilt each time it opens. The click also advances the beginner guide on
 * Panel-Cover-Mission-3.
 */
using UnityEngine;

public class MissionTip_Open : MonoBehaviour
{
    public EUI_Type m_eType = EUI_Type.MissionChange;	// UI类型

    private void OnClick()
    {
        Base.GetInit().GetWindow("Panel-MissionTipWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-MissionTipWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        //新手阶段引导
        Base.GetInit().GetWindow("Panel-Cover-Mission-3").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }
}
