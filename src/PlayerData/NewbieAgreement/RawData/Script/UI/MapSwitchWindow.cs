/*
 * Builds a scrolling list with one row per map entry. Start creates the rows and reports the
 * scroll's top to other components on this object. OnEnable recomputes the scroll limit and
 * assigns map data to rows, hiding rows beyond the map count.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class MapSwitchWindow : MonoBehaviour {

	// Use this for initialization
    public GameObject m_Label_Title;
    public GameObject m_Label_Close;
    public GameObject m_Element_Prefab;
    public GameObject m_PosObj;
    /// <summary>
    /// Layout values are in 640-pixel UI units and are converted to world units through ftUIScale.
    /// </summary>
    float m_ftTop = 155;
    float m_ftLeft = 0;
    float m_ftMinTop = 0;
    float m_ftMaxTop = 0;
    float m_ftVSpace = 70;
    float m_ftDest_Y = 0;

    int m_nElementNum = 20;
    /// <summary>
    /// Number of rows visible at once; the scroll limit lets the list move until the last row is in
    /// view.
    /// </summary>
    int m_nElementNumPerPage = 5;      //看见几个Item  上下拉式
    float ftUIScale = 1 / 640.0f;
    List<GameObject> m_ElementList = new List<GameObject>();
    void Start () {
        m_Label_Title.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50556);
        m_Label_Close.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50557);
        float ftPosX = m_ftLeft * ftUIScale;
        float ftPosY = m_ftTop * ftUIScale;
        float ftPVSpace = m_ftVSpace * ftUIScale;

        m_nElementNum = MapSwitchWindow.GetElementMax();
        m_PosObj.transform.position = new Vector3(m_ftLeft * ftUIScale, m_ftTop * ftUIScale, 0);
        
        m_ftMinTop = m_ftTop * ftUIScale;
        // SendMessage delivers these values to every component on this GameObject.
        SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);

        m_ftDest_Y = m_ftTop * ftUIScale;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);        
        // Rows stack downward by 70/640 ≈ 0.109 world units each. Only as many rows as there were
        // maps at Start are created.
        for(int i = 0; i < m_nElementNum; ++i)
        {
            GameObject element = GameObject.Instantiate(m_Element_Prefab, new Vector3(ftPosX, ftPosY, 0), Quaternion.identity) as GameObject;
            element.transform.parent = m_PosObj.transform;
            element.name = string.Format("element-{0}", i);
            ftPosY -= ftPVSpace;
            m_ElementList.Add(element);
        }
        // Unity calls OnEnable before Start, so on first activation the row list was still empty.
        // This explicit call fills the freshly created rows.
        OnEnable();
    }
    void OnEnable()
    {
        // Rows follow the dictionary's key enumeration order.
        List<int> nIDList = new List<int>(Singleton<MapHelper>.InStance().mMapTleCollection.Keys);
        List<MissionMap> mapList = new List<MissionMap>();
        for (int i = 0; i < nIDList.Count;++i )
        {
            mapList.Add(Singleton<MapHelper>.InStance().mMapTleCollection[nIDList[i]]);
        }

        // With 12 maps and 5 per page, the limit is (155 + 70*7)/640 ≈ 1.008. With 5 or fewer maps
        // it clamps to the minimum, so the list cannot scroll.
        m_ftMaxTop = m_ftMinTop + m_ftVSpace * ftUIScale * (mapList.Count - m_nElementNumPerPage);
        if (m_ftMaxTop < m_ftMinTop)
        {
            m_ftMaxTop = m_ftMinTop;
        }
        SendMessage("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);

        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            if (i >= mapList.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetMapData", mapList[i], SendMessageOptions.DontRequireReceiver);
            }
        }
    }
	void Reset () {
	    
	}
    void Close()
    {
        gameObject.SetActive(false);
    }
    public static int GetElementMax()
    {
        int nNum = 0;
        nNum = Singleton<MapHelper>.InStance().mMapTleCollection.Count;
        return nNum;
    }
}
