/*
 * Shows every material the player holds as a scrolling list in the material depot. Start sets the
 * title, places the container, reports the scroll limits to other components on this GameObject
 * and builds one row per material-table entry. OnEnable fills rows from the depot contents, hides
 * unused rows and reports the bottom limit. Other panels send OnEnable to refresh the list after a
 * change.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MaterialDepotWindow : MonoBehaviour {

    public GameObject m_Title_Label;
    public GameObject m_Element_Prefab;
    public GameObject m_PosObj;

    public static int GetElementMax()
    {
        int num = 0;
        num = Singleton<MaterialTleHelper>.InStance().GetTleCollectionNum();
        return num;
    }

    private float m_ftMinTop;
    private float m_ftMaxTop;
    private float m_ftDest_Y;
    private List<GameObject> m_ElementList = new List<GameObject>();

    // ======  数据给出的几个参数
    private float m_ftLeft = -500;
    private float m_ftTop = 696;
    private float m_ftVSpace = 228f;
    private int m_nElementNum = 100;
    private int m_nElementNumPerPage = 6;

    void Start()
    {
        m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50560);

        // 初始化所有SubElement位置
        float curposx = m_ftLeft * 0.001041667f;
        float curposy = m_ftTop * 0.001041667f;
        float ftVSpace = m_ftVSpace * 0.001041667f;
        m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f, 0);

        m_ftMinTop = m_ftTop * 0.001041667f;
        SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
        m_ftDest_Y = m_ftTop * 0.001041667f;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);

        // The pool is sized from the material table, not from the player's depot, and replaces the
        // default of 100.
        m_nElementNum = GetElementMax();

        for (int i = 0; i < m_nElementNum; ++i )
        {
            GameObject go = (GameObject)Instantiate(m_Element_Prefab, new Vector3(curposx, curposy, 0), Quaternion.identity);
            go.transform.parent = m_PosObj.transform;
            go.name = string.Format("element-{0}", i);
            curposy -= ftVSpace;
            m_ElementList.Add(go);
        }

        // Unity runs OnEnable before Start, when no rows exist yet and m_ftMinTop is still zero.
        // Calling it again here fills the new rows and resends the correct limit.
        OnEnable();
    }

    void OnEnable()
    {
        List<LadiesAsset> curList = new List<LadiesAsset>(Singleton<MaterialDepotHelper>.InStance().mMaterialContainer.Values);
        // Six rows fit on a page, 228 * 0.001041667 = 0.2375 apart. For example, 10 materials give
        // 0.725 + 0.2375 * 4 = 1.675.
        m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * (curList.Count - m_nElementNumPerPage);
        if (m_ftMaxTop < m_ftMinTop)
        {
            m_ftMaxTop = m_ftMinTop;
        }

        SendMessage("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);

        for (int i = 0; i < m_ElementList.Count; ++i )
        {
            if (i >= curList.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetMaterialData", curList[i], SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
