/*
 * On click, activates the Panel-HuoDong window and sends it m_nIndex via SetIndex, and also
 * m_nPart via SetPart when m_bNext is set. For index 0 without m_bNext, it additionally sends
 * Cover_Next to two cover panels.
 */
using UnityEngine;

public class HuoDong_Open : MonoBehaviour {
    public int m_nIndex;
    public bool m_bNext = false;
    public int m_nPart = -1;
   
	void OnClick()
    {
        Base.GetInit().GetWindow("Panel-HuoDong").SetActive(true);
        Base.GetInit().GetWindow("Panel-HuoDong").SendMessage("SetIndex", m_nIndex, SendMessageOptions.DontRequireReceiver);
        if (m_bNext)
        {
            Base.GetInit().GetWindow("Panel-HuoDong").SendMessage("SetPart", m_nPart, SendMessageOptions.DontRequireReceiver);
        }
        if (m_nIndex == 0 && !m_bNext)
        {
            Base.GetInit().GetWindow("Panel-Cover-LevelPrize").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
            Base.GetInit().GetWindow("Panel-Cover-CoinBank").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        }
    }
}
