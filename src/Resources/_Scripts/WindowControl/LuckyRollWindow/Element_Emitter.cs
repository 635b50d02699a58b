/*
 * Spawns moving item elements on a timer. Once enabled, it calls CreateElement after 0.2 s and
 * then every 2 s until disabled. Each call takes the next ItemDesc from the list given by SetData,
 * wrapping back to the start, and instantiates the prefab under this object. The item goes to
 * LuckyRoll_Element and the destination point to Element_Move. The first call also fills every
 * position in m_PosList before spawning its usual element at the emitter.
 */
using UnityEngine;
using System.Collections.Generic;

public class Element_Emitter : MonoBehaviour
{
    public GameObject m_Dest_Obj;
    public GameObject m_Element_Prefab;

    /// <summary>
    /// Next index into m_Data. It is kept across SetData and re-enable, and wraps to 0 once it
    /// reaches the list count.
    /// </summary>
    private int m_nIndex;
    private List<ItemDesc> m_Data = new List<ItemDesc>();
    /// <summary>
    /// Cleared on the first CreateElement and never set again, so the prefill runs once per
    /// component, even across re-enables.
    /// </summary>
    private bool m_bFirst = true;

    public List<GameObject> m_PosList = new List<GameObject>();

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SetData(List<ItemDesc> data)
    {
        m_Data = data;
    }

    void OnEnable()
    {
        InvokeRepeating("CreateElement", 0.2f, 2.0f);
    }

    void OnDisable()
    {
        CancelInvoke("CreateElement");
    }

    void CreateElement()
    {
        ItemDesc itemdesc = null;

        if(m_bFirst)
        {
            m_bFirst = false;

            for(int i = 0; i < m_PosList.Count; i ++)
            {
                itemdesc = null;
                if(m_nIndex >= 0 && m_nIndex < m_Data.Count)
                {
                    itemdesc = m_Data[m_nIndex];
                }
                m_nIndex++;
                if (m_nIndex >= m_Data.Count)
                {
                    m_nIndex = 0;
                }

                if(null != itemdesc)
                {
                    GameObject obj = (GameObject)Instantiate(m_Element_Prefab, m_PosList[i].transform.position, Quaternion.identity);
                    obj.SetActive(true);
                    // Assigning parent keeps the world transform, so the scale is reset afterwards
                    // to follow the parent's scale.
                    obj.transform.parent = gameObject.transform;
                    obj.transform.localScale = new Vector3(1, 1, 1);

                    obj.GetComponent<LuckyRoll_Element>().SetData(itemdesc);
                    obj.GetComponent<Element_Move>().SetData(m_Dest_Obj.transform.position);
                }
            }
        }

        itemdesc = null;
        // With an empty list the index wraps to 0 and itemdesc stays null, so nothing is spawned.
        if (m_nIndex >= 0 && m_nIndex < m_Data.Count)
        {
            itemdesc = m_Data[m_nIndex];
        }
        m_nIndex++;
        if (m_nIndex >= m_Data.Count)
        {
            m_nIndex = 0;
        }

        if (null != itemdesc)
        {
            GameObject obj = (GameObject)Instantiate(m_Element_Prefab,gameObject.transform.position, Quaternion.identity);
            obj.SetActive(true);
            obj.transform.parent = gameObject.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);

            obj.GetComponent<LuckyRoll_Element>().SetData(itemdesc);
            obj.GetComponent<Element_Move>().SetData(m_Dest_Obj.transform.position);
        }
    }
}
