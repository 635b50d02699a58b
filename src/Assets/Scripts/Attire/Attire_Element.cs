/*
 * Fills one list cell for an attire ID: an icon texture loaded in the background, level markers
 * and a name, plus an index label set separately.
 */
using UnityEngine;
using System.Collections.Generic;

public class Attire_Element : MonoBehaviour
{
    public UnityEngine.GameObject m_Index_Label = null;
    private int m_nID = 0;

    public GameObject m_IconObj;
    public List<GameObject> m_Lv_List = new List<GameObject>();

    public GameObject m_Label_Name = null;
    private void SetAttireID(int nID)
    {
        m_nID = nID;
        // The texture arrives later through the callback; until then the cell keeps whatever
        // texture it had.
        DownloadManager.GetInit().LoadTexture(nID, delegate(Texture pic)
        {
            m_IconObj.GetComponent<UITexture>().mainTexture = pic;
        });

        AttireTle pTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(m_nID);
        for (int i = 0; i < m_Lv_List.Count; i++)
        {
            // With no record for the ID every marker is hidden and the name is cleared below;
            // otherwise only marker nLv - 1 is shown.
            if (pTle != null && i + 1 == pTle.nLv)
            {
                m_Lv_List[i].SetActive(true);
            }
            else
            {
                m_Lv_List[i].SetActive(false);
            }
        }

        
        if (pTle == null)
        {
            m_Label_Name.GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            m_Label_Name.GetComponent<UILabel>().text = pTle.strName;
        }
        
    }

    private void SelectOne()
    {

    }

	private void SetIndex(int nIndex)
	{
		m_Index_Label.GetComponent<UILabel>().text = string.Format("{0}",nIndex);
	}
}
