/*
 * Keeps the title label set to the player's name every frame. On the first Reset it broadcasts
 * RefreshNewbie and may open the login prize panel.
 */
using UnityEngine;

public class MainWindow : MonoBehaviour {

    bool m_bGetLogInPrize = false;
    public GameObject m_Title_Label;
    void Update()
    {
        m_Title_Label.GetComponent<UILabel>().text = PlayerHelper.InStance().mName;
    }
    void Reset()
    {
        // BroadcastMessage reaches this object and all its children, and it runs on every Reset.
        BroadcastMessage("RefreshNewbie", SendMessageOptions.DontRequireReceiver);
        if (!m_bGetLogInPrize)
        {
            // The flag is set before the request-flag check, so the attend info is requested at
            // most once per component lifetime, even when the request flag was not 1 that time.
            m_bGetLogInPrize = true;
            if (1 == DailyAttendHelper.InStance().mRequstDailyAttendFlag)
            {
                // The prize panel is shown when result is 2 and hidden otherwise.
                DailyAttendHelper.InStance().OnAskDailyAttendInfo(resp => Base.GetInit().GetWindow("Panel-LogInPrize").SetActive(2 == (int)resp["result"]));
            }
        }
    }
}
