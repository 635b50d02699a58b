/*
 * Offers a relive after a failed 1v1 round. Reset sets the title text passed in by the play
 * screen, and Relive opens the cost window. Exit closes every 1v1 play, result and PK window and
 * returns to the entry window.
 */
using UnityEngine;

public class OneVsOne_Relive : MonoBehaviour
{
    public GameObject m_Label_Title;

    #region 引擎回调
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    #endregion

    #region 公开
    void Reset(string strTemp)
    {
        m_Label_Title.GetComponent<UILabel>().text = strTemp;
    }
    void Relive()
    {
        Base.GetInit().GetWindow("Panel-1v1-Relive-Cost").SetActive(true);
        Base.GetInit().GetWindow("Panel-1v1-Relive-Cost").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }
    void Exit()
    {
        Base.GetInit().GetWindow("Panel-1v1-Relive").SetActive(false);

        // The theme background is cleared with HideAll before it is deactivated, the same order
        // ToResult uses.
        Base.GetInit().GetWindow("Panel-1v1-Play").SetActive(false);
        {
            Base.GetInit().GetWindow("Panel-Theme-BG").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
            Base.GetInit().GetWindow("Panel-Theme-BG").SetActive(false);
        }
        
        Base.GetInit().GetWindow("Panel-1v1-Result").SetActive(false);

        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SetActive(false);

        Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Other").SetActive(false);

        Base.GetInit().GetWindow("Panel-1v1-Entry").SetActive(true);
        Base.GetInit().GetWindow("Panel-1v1-Entry").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        // Stamps the exit time into OneVsOne_Entry's static m_ftCD_Start_Time after the entry
        // window is reset.
        OneVsOne_Entry.m_ftCD_Start_Time = Time.time;
    }
    #endregion
}
