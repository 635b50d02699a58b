/*
 * Builds a scrolling list of background choices. Start creates one hidden row per entry in
 * ClothRoomBGHelper's background table, stacks the rows downward, and sends scroll limits to other
 * components on this object. SetData fills and shows rows from the table and sends the upper
 * scroll limit.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ChangeBGWindow : MonoBehaviour
{
    public static int GetElementMax()
    {
        int nMax = 0;
        nMax = ClothRoomBGHelper.InStance().mClothRoomBgs.Count;
        return nMax;
    }

    private List<ClothRoomBG> m_Data = new List<ClothRoomBG>();
	
	public GameObject m_Element_Prefab;
    private List<GameObject> m_ElementList = new List<GameObject>();
    /// <summary>
    /// Overwritten in Start with the table's entry count.
    /// </summary>
    private int m_nElementNum = 50;
    private float m_ftVSpace = 320.0f;
    private int m_nElementNumPerPage = 5;

    public GameObject m_PosObj;

    private float m_ftMaxTop;
    private float m_ftDest_Y;
	
	private float m_ftMinTop = 820.0f;

    // Use this for initialization
    void Start()
    {
        m_nElementNum = ChangeBGWindow.GetElementMax();

        Vector3 pos = m_PosObj.transform.position;
        // 320 × 0.001041667 ≈ 0.3333, the downward step between rows. The same factor scales the
        // scroll limits, so all of them share units.
        float v_space = m_ftVSpace * 0.001041667f;

        for (int i = 0; i < m_nElementNum; ++i)
        {
            GameObject obj = (GameObject)Instantiate(m_Element_Prefab, pos, Quaternion.identity);
			obj.transform.parent = m_PosObj.transform;
			// Row indices passed to SetIndex start at 1, while object names start at element-0.
			obj.SendMessage("SetIndex", i + 1, SendMessageOptions.DontRequireReceiver);
			obj.name = string.Format("element-{0}", (int)i);
            pos.y -= v_space;
			m_ElementList.Add(obj);
        }

        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            m_ElementList[i].SetActive(false);
        }
		
		// Scaled once here, so SetData must run after Start; 820 becomes about 0.8542.
		m_ftMinTop *= 0.001041667f;
		SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);  
        m_ftDest_Y = m_ftMinTop;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);  
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void SetData()
    {
        m_Data.Clear();

        // Values are taken in the order the dictionary enumerates its keys.
        List<int> ketlist = new List<int>(ClothRoomBGHelper.InStance().mClothRoomBgs.Keys);
        for (int i = 0; i < ketlist.Count; i++)
        {
            m_Data.Add(ClothRoomBGHelper.InStance().mClothRoomBgs[ketlist[i]]);
        }

        // Only the rows created in Start exist, so entries added to the table afterwards are not
        // shown.
        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            if (i >= m_Data.Count)
            {
                m_ElementList[i].SetActive(false);
                continue;
            }

            m_ElementList[i].SetActive(true);
            m_ElementList[i].SendMessage("SetData", m_Data[i], SendMessageOptions.DontRequireReceiver);
        }

        // The extra scroll height beyond one page of 5 rows. Eight entries give 0.8542 + 0.3333 ×
        // 3 ≈ 1.8542; three entries fall below the minimum and are clamped to it.
        m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * ((float)m_Data.Count - (float)m_nElementNumPerPage);

        if (m_ftMaxTop < m_ftMinTop)
        {
            m_ftMaxTop = m_ftMinTop;
        }
        SendMessage("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);  
    }

}
