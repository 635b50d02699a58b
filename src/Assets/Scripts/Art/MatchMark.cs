using UnityEngine;

public class MatchMark : MonoBehaviour 
{
    public EMissionEvaLV m_eLv = EMissionEvaLV.EMISSIONEVA_LV_F;

    /// <summary>
    /// Sends the level set on this button to the mark panel. Unset, it stays LV_F.
    /// </summary>
    void OnClick()
    {
        Base.GetInit().GetWindow("Panel-Attire-Mark").SendMessage("Mark", m_eLv, SendMessageOptions.DontRequireReceiver);
    }
}
