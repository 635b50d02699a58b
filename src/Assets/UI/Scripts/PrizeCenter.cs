/*
 * Builds a scrolling prize list. Start creates fifty element objects in a vertical column under
 * m_PosObj and reports the scroll start to the other components on this object. RefreshElement
 * fills the elements from GameData.m_PrizeCenter in reverse order and reports the scroll's lower
 * limit. Positions are written in pixels and converted with a 1/960 scale.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;     // 使用【 JObject类 】需要引用该命名空间

public class PrizeCenter : MonoBehaviour {

    public GameObject m_Element_Prefab;
    public GameObject m_PosObj;       // 用于 创建以及选中 动物复制体

    private float m_ftMinTop = 0.0f;
    private float m_ftMaxTop = 0.0f;
    private float m_ftDest_Y = 3.0f;

    private List<GameObject> m_ElementList = new List<GameObject>();
    private float m_ftLeft          = -470.0f;
    private float m_ftTop           = 450.0f;
    private float m_ftVSpace        = 220.0f;
    private int m_nElementNum       = 50;
    private int m_nElementNumPerPage = 4;

	// Use this for initialization
	void Start () {

        // Pixel values are multiplied by 1/960: left -470 becomes about -0.490, top 450 about
        // 0.469, and spacing 220 about 0.229 world units.
        float fScale  = 1.0f / 960.0f;
        float fLeft   = m_ftLeft   * fScale;
        float fTop    = m_ftTop    * fScale;
        float fVSpace = m_ftVSpace * fScale;



        // 移动，至 左上方
        m_PosObj.transform.position = new Vector3(m_ftLeft * fScale, m_ftTop * fScale, 0.0f);

        // 通知 滑动软件(记录)
        m_ftMinTop = m_ftTop * fScale;
        base.SendMessage("SetMinTop", (System.Object)m_ftMinTop, SendMessageOptions.DontRequireReceiver);


        // ------ 记录，初始速度 ------
        m_ftDest_Y = m_ftTop * fScale;
        base.SendMessage("SetDest_Y", (System.Object)m_ftDest_Y, SendMessageOptions.DontRequireReceiver);


        // ----- 实例化 道具模型 -----
        for (int i = 0; i < m_nElementNum; ++i)
        {
            // Each element sits one spacing below the last and is then parented to m_PosObj,
            // keeping its world position, so moving m_PosObj scrolls the whole column.
            GameObject element = Instantiate(m_Element_Prefab, new Vector3(fLeft, fTop, 0.0f), Quaternion.identity) as GameObject;

            element.transform.parent = m_PosObj.transform;

            fTop -= fVSpace;

            m_ElementList.Add(element);
        }


        // ------ 刷新数据 ------
        RefreshElement();
	}

    void OnEnable()
    {
        // Refills on every enable. The first OnEnable runs before Start, when no elements exist
        // yet, which is why Start refreshes again after creating them.
        RefreshElement();
    }

	void Reset()
	{
	}

    void RefreshElement()
    {
        // ---------- 修改数据(管理滑动，与Reset函数中的临时文件冲突，如果堆着写，很难查BUG) ----------
        List<LaidesPrize> purPrizeList = new List<LaidesPrize>();
        for (int i = 0; i < GameData.m_PrizeCenter.Count; ++i)
        {
            purPrizeList.Add(GameData.m_PrizeCenter[i]);
        }
        // Reversed so the last entry of GameData.m_PrizeCenter is shown first.
        purPrizeList.Reverse();

        // ------ 重新计算底部极限 ------
        m_ftMaxTop = m_ftMinTop + m_ftVSpace * (1.0f / 960.0f) * (purPrizeList.Count - m_nElementNumPerPage);
        // The scroll limit grows by one spacing for each prize beyond the four visible: 10 prizes
        // give 0.469 + 0.229 × 6 ≈ 1.844. With four or fewer prizes it clamps to the start.
        if (m_ftMaxTop < m_ftMinTop)
        {
            m_ftMaxTop = m_ftMinTop;
        }
        base.SendMessage("SetMaxTop", (System.Object)m_ftMaxTop, SendMessageOptions.DontRequireReceiver);


        // ---------- 刷新UI ----------
        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            // Only the first fifty prizes have an element; elements without a prize are hidden.
            if (i >= purPrizeList.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetData", purPrizeList[i], SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
