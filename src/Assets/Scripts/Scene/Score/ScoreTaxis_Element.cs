/*
 * Shows one ranking row. SetIndex writes the 1-based rank and turns on a medal object for ranks 1
 * to 3 only. SetTaxisData writes the player's name and score; both methods are reached by
 * SendMessage.
 */
using UnityEngine;

public class ScoreTaxis_Element : MonoBehaviour {

    private int m_nIndex;

    public GameObject m_Index_Label;
    public GameObject m_Name_Label;
    public GameObject m_Score_Label;
    public GameObject m_1st_Obj;
    public GameObject m_2nd_Obj;
    public GameObject m_3rd_Obj;

    void SetIndex(int nIndex)
    {
        m_nIndex = nIndex;

        // All three medals are hidden first, so a row whose index changes never keeps a stale
        // medal.
        m_1st_Obj.SetActive(false);
        m_2nd_Obj.SetActive(false);
        m_3rd_Obj.SetActive(false);
	    m_Index_Label.GetComponent<UILabel>().text = string.Format("{0}", m_nIndex);
        switch (m_nIndex)
        {
            case 1:
                m_1st_Obj.SetActive(true);
                break;
            case 2:
                m_2nd_Obj.SetActive(true);
                break;
            case 3:
                m_3rd_Obj.SetActive(true);
                break;

            default :
                break ;       
        }
    }

    /// <summary>
    /// SendMessage finds this method by name even though it is private; the entry's uid is not
    /// displayed.
    /// </summary>
    private void SetTaxisData(WeekTaxisWindow.TaxisData data)
    {
        m_Name_Label.GetComponent<UILabel>().text = string.Format("{0}", data.strName);
        m_Score_Label.GetComponent<UILabel>().text = string.Format("{0}", data.nScore);
    }

    void SelectOne()
    {
    }
}
