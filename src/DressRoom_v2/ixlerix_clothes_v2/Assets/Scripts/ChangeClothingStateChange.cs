using UnityEngine;

public class ChangeClothingStateChange : MonoBehaviour
{
    public int m_nState;
    public AttireTle.EAvtPart m_Part;

    void OnClick()
    {
        Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("SetState", m_nState, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("SetPart", m_Part, SendMessageOptions.DontRequireReceiver);
    }
}
