/*
 * Fills one row of a ranked score list. SetIndex writes the rank number and shows at most one of
 * the three podium markers. SetData writes the name and score and shows the one grade badge that
 * matches the score. Both methods are private, so they can only be reached from this class or by
 * name through Unity messages. They touch separate objects, so either may run first, but every
 * referenced GameObject must be assigned in the inspector because neither method checks for null.
 */
using UnityEngine;

public class MissionTaxis_Element : MonoBehaviour
{
    /// <summary>
    /// Rank shown by this row, stored as given; 1 to 3 get a podium marker.
    /// </summary>
    private int m_nIndex = 0;

    public GameObject m_Index_Label = null;
    public GameObject m_Name_Label = null;
    public GameObject m_Score_Label = null;

    public GameObject m_Score_S = null;
    public GameObject m_Score_SS = null;
    public GameObject m_Score_SSS = null;
    public GameObject m_Score_A = null;
    public GameObject m_Score_B = null;
    public GameObject m_Score_C = null;
    public GameObject m_Score_F = null;

    public GameObject m_1st_Obj = null;
    public GameObject m_2nd_Obj = null;
    public GameObject m_3rd_Obj = null;


    /// <summary>
    /// Hides all three markers before choosing one, so a row reused with a new rank never keeps its
    /// old marker.
    /// </summary>
    private void SetIndex(int nIndex)
    {
        m_nIndex = nIndex;

        m_1st_Obj.SetActive(false);
        m_2nd_Obj.SetActive(false);
        m_3rd_Obj.SetActive(false);

        // Printed without offset, so rank 1 shows "1".
        m_Index_Label.GetComponent<UILabel>().text = string.Format("{0}", m_nIndex);

        // Only 1, 2 and 3 show a marker: rank 2 shows m_2nd_Obj alone, while rank 0 or 4 and above
        // leave all three hidden.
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
            default:
                break;
        }
    }

    /// <summary>
    /// The grade comes from Common.MissionEvaLvByScore, not from this class, so changing the score
    /// thresholds does not touch this method.
    /// </summary>
    private void SetData(LadiesMissionScore data)
    {
        m_Name_Label.GetComponent<UILabel>().text = string.Format("{0}",data.name);
        m_Score_Label.GetComponent<UILabel>().text = string.Format("{0}", data.score);

        // 多种任务评分等级（S，SS，SSS，A，B，C，F）
        EMissionEvaLV eLV = Common.MissionEvaLvByScore(data.score);

        ///任务评分
        m_Score_S.SetActive(false);
        m_Score_SS.SetActive(false);
        m_Score_SSS.SetActive(false);
        m_Score_A.SetActive(false);
        m_Score_B.SetActive(false);
        m_Score_C.SetActive(false);
        m_Score_F.SetActive(false);

        // All seven badges were cleared just above, so exactly one shows for each listed grade and
        // none for any other value.
        switch (eLV)
        {
            case EMissionEvaLV.EMISSIONEVA_LV_S:
                m_Score_S.SetActive(true);
                break;
            case EMissionEvaLV.EMISSIONEVA_LV_SS:
                m_Score_SS.SetActive(true);
                break;
            case EMissionEvaLV.EMISSIONEVA_LV_SSS:
                m_Score_SSS.SetActive(true);
                break;
            case EMissionEvaLV.EMISSIONEVA_LV_A:
                m_Score_A.SetActive(true);
                break;
            case EMissionEvaLV.EMISSIONEVA_LV_B:
                m_Score_B.SetActive(true);
                break;
            case EMissionEvaLV.EMISSIONEVA_LV_C:
                m_Score_C.SetActive(true);
                break;
            case EMissionEvaLV.EMISSIONEVA_LV_F:
                m_Score_F.SetActive(true);
                break;
            default:
                break;
        }
    }

    private void SelectOne()
    {

    }
}
