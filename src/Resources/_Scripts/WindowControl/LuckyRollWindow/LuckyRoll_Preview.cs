/*
 * Rebuilds a grid of preview tiles under m_PosObj each time the object is enabled, one tile for
 * each cloth id in LuckyRoulHelper's mClothPrizeDetailShow list. Each tile is placed four to a
 * row. It then tells any receiver on the same object its scroll range through SendMessage:
 * SetMinTop, SetDest_Y and ResetForce before the tiles are built, and SetMaxTop after. SelectOne
 * passes one id to every tile's SetSelectSign. Close only hides the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class LuckyRoll_Preview : MonoBehaviour
{
    public GameObject m_Element_Prefab;
    public GameObject m_PosObj;

    private List<LuckyRoll_Element> m_ElementList = new List<LuckyRoll_Element>();

    private float m_ftLeft = -300;
    private float m_ftTop = 300;
    private float m_ftHSpace = 200;
    private float m_ftVSpace = 200;
    private int m_nColumn = 4;
    private int m_nRowPerPage = 3;
    private float m_ftMinTop;
    private float m_ftMaxTop;

    //奖池中可预览的衣服
    void OnEnable()
    {
        // Tiles from the previous enable are destroyed first, so reopening the window does not
        // stack a second grid.
        for (int i = 0; i < m_ElementList.Count; i++)
        {
            Destroy(m_ElementList[i].gameObject);
        }
        m_ElementList.Clear();

        // Pixel offsets are scaled by the same pixel-to-world factor as
        // Param.m_ftFormPixelToWorld, so (-300, 300) becomes about (-0.3125, 0.3125).
        m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f, 0);
        m_ftMinTop = m_ftTop * 0.001041667f;
        SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
        SendMessage("SetDest_Y", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
        SendMessage("ResetForce", SendMessageOptions.DontRequireReceiver);

        List<int> clothes = Singleton<LuckyRoulHelper>.InStance().mClothPrizeDetailShow;
        for (int i = 0; i < clothes.Count; i++)
        {
            Vector3 pos = m_PosObj.transform.position;
            pos.x += (i % m_nColumn) * m_ftHSpace * 0.001041667f;
            // Integer division gives the row. With 4 columns, item 5 lands in column 1 of row 1,
            // 200 px right of and 200 px below the first tile.
            pos.y -= (i / m_nColumn) * m_ftVSpace * 0.001041667f;

            GameObject go = (GameObject)Instantiate(m_Element_Prefab, pos, Quaternion.identity);
            go.transform.parent = m_PosObj.transform;
            go.SetActive(true);

            ItemDesc desc = new ItemDesc();
            desc.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
            desc.FillParam(clothes[i], 1);

            LuckyRoll_Element element = go.GetComponent<LuckyRoll_Element>();
            element.m_Root_Obj = gameObject;
            element.SetData(desc);
            element.SetSelectSign(0);
            m_ElementList.Add(element);
        }

        // The row count rounds up. 9 clothes give 3 rows, which fit one page, so max equals min
        // and nothing scrolls. 13 clothes give 4 rows, so max is about 0.208 above min.
        int nRow = (clothes.Count + m_nColumn - 1) / m_nColumn;
        m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * (nRow - m_nRowPerPage);
        if (m_ftMaxTop < m_ftMinTop)
        {
            m_ftMaxTop = m_ftMinTop;
        }
        SendMessage("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);
    }

    //选中一件衣服
    public void SelectOne(int nID)
    {
        for (int i = 0; i < m_ElementList.Count; i++)
        {
            m_ElementList[i].SetSelectSign(nID);
        }
    }

    void Close()
    {
        gameObject.SetActive(false);
    }
}
