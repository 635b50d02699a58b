/*
 * Shows one path segment in one of four states chosen by SetStar, which map points call through
 * SendMessage. A value of -1 hides both stars and the effect, 0 shows only m_Star_0, 1 shows only
 * m_Star_1, and 2 shows m_Star_1 with m_Effect. Any other value leaves all three unchanged.
 */
using UnityEngine;

public class Path_Element : MonoBehaviour
{
    public GameObject m_Star_0;
    //------------------------------------
    public GameObject m_Star_1;
    //------------------------------------
    public GameObject m_Effect;
    //-----------------------
    private void SetStar(int nState)
    {
        if (nState == -1)
        {
            m_Star_0.SetActive(false);
            m_Star_1.SetActive(false);
            m_Effect.SetActive(false);
        }
        else if (nState == 0)
        {
            m_Star_0.SetActive(true);
            m_Star_1.SetActive(false);
            m_Effect.SetActive(false);
        }
        else if (nState == 1)
        {
            m_Star_0.SetActive(false);
            m_Star_1.SetActive(true);
            m_Effect.SetActive(false);
        }
        else if (nState == 2)
        {
            m_Star_0.SetActive(false);
            m_Star_1.SetActive(true);
            m_Effect.SetActive(true);
        }
    }
}
