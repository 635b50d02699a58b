/*
 * Shows the owned attire for one part as a horizontally paged grid that scrolls when dragged.
 * Start spawns a fixed pool of slots laid out page by page, with one frame per full page, and then
 * calls GetData to fill them. Reset selects the part, snaps the grid back to the first page and
 * reloads. GetData gathers the items, hides unused slots and recomputes the page count. DragEvent
 * accumulates horizontal drag, Update makes the grid follow it, and PressEvent turns a release
 * into a page change that Update then eases toward.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class ClothingDepotWindow : MonoBehaviour
{
    /// <summary>
    /// Part to list; HEADDRESS also pulls in the other accessory parts in GetData.
    /// </summary>
    private AttireTle.EAvtPart m_Part;
    public GameObject m_Element_Prefab;
    public GameObject m_Frame_Prefab;
    public GameObject m_PosObj;
    public GameObject m_PageLabel;
    /// <summary>
    /// Horizontal drag accumulated since the last page change; while its size exceeds 0.01 the grid
    /// follows the drag instead of easing.
    /// </summary>
    private float m_ftDragDistance = 0.0f;

    private List<AttireInst> m_ClothingData = new List<AttireInst>();
    private List<GameObject> m_ElementList = new List<GameObject>();
    private List<GameObject> m_FrameList = new List<GameObject>();
    /// <summary>
    /// Layout values, each multiplied by the same constant before being used as a position.
    /// </summary>
    private float m_ftLeft = -210.0f;
    private float m_ftTop = 250.0f;
    private float m_ftHSpace = 106.0f;
    private float m_ftVSpace = 180.0f;
    private float m_ftFrameLeft = -220.0f;
    private float m_ftFrameTop = 200.0f;
    /// <summary>
    /// Fixed number of slots spawned in Start; items beyond this count are never shown.
    /// </summary>
    private int m_nElementNum = 100;
    /// <summary>
    /// Slots per page, laid out as four columns by three rows.
    /// </summary>
    private int m_nElementNumPerPage = 12;
    /// <summary>
    /// Target grid position; each page change moves its x by 1.1250004, the same step Start uses
    /// between pages.
    /// </summary>
    private Vector3 m_vDestPos = Vector3.zero;
    private int m_nCurPageNum = 1;
    private int m_nMaxPageNum = 1;

    // Use this for initialization
    void Start()
    {
        float start_x = m_ftLeft * 0.001041667f;
        float start_y = m_ftTop * 0.001041667f;
        float space_x = m_ftHSpace * 0.001041667f;
        float space_y = m_ftVSpace * 0.001041667f;
        float frame_left = m_ftFrameLeft * 0.001041667f;
        float frame_top = m_ftFrameTop * 0.001041667f;
        int n = 0;

        m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f, 0.0f);
        // Within a page, n gives column n % 4 and row n / 4. After every 12th slot, n restarts and
        // start_x and the frame x move one page step right. With 100 slots this makes 8 frames,
        // and the last 4 slots sit on a ninth page with no frame.
        for (int i = 0; i < m_nElementNum; ++i)
        {
            GameObject element = (GameObject)GameObject.Instantiate(m_Element_Prefab,
                new Vector3(start_x + (float)(n % 4) * space_x, start_y - (float)(n / 4) * space_y, 0.0f),
                Quaternion.identity);
            element.transform.parent = m_PosObj.transform;
            m_ElementList.Add(element);
            ++n;

            if ( m_nElementNumPerPage == n )
            {
                n = 0;
                GameObject frame = (GameObject)GameObject.Instantiate(m_Frame_Prefab,
                    new Vector3(frame_left, frame_top, 0.0f),
                    Quaternion.identity);
                frame.transform.parent = m_PosObj.transform;
                m_FrameList.Add(frame);
                frame_left += 1.1250004f;
                start_x += 1.1250004f;
            }
        }
        GetData();
    }

    void Update()
    {
        // While dragging, the grid jumps straight to the target plus the drag offset; once the
        // drag is back within 0.01 of zero, it moves toward the target at 3 units per second.
        Vector3 destpos = m_PosObj.transform.position;
        if ( Mathf.Abs( m_ftDragDistance ) > 0.01f )
        {
            destpos = m_vDestPos;
            destpos.x += m_ftDragDistance;
        }
        else
        {
            destpos = Vector3.MoveTowards(destpos, m_vDestPos, UnityEngine.Time.deltaTime * 3.0f);
        }
        m_PosObj.transform.position = destpos;
    }

    void Reset(AttireTle.EAvtPart part)
    {
        m_Part = part;
        // The position and the target both snap to the first page, so switching parts never
        // animates across pages.
        m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f, 0.0f);
        m_vDestPos = m_PosObj.transform.position;

        GetData();
        // Sent to this object and all of its children.
        BroadcastMessage("RefreshNewbie", SendMessageOptions.DontRequireReceiver);
    }

    private void GetData()
    {
        // Depot entries with nID of 0 or less are skipped.
        m_ClothingData.Clear();
        // HEADDRESS collects eight part depots in the order listed below, so the page order
        // follows that part order.
        if ( m_Part == AttireTle.EAvtPart.HEADDRESS )
        {
            AttireInst[] list = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(AttireTle.EAvtPart.HEADDRESS);
            for ( int i = 0; i < list.Length; ++i)
            {
                if ( list[i].nID > 0 )
                {
                    m_ClothingData.Add(list[i]);
                }
            }
            list = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(AttireTle.EAvtPart.EARRINGS);
            for (int i = 0; i < list.Length; ++i)
            {
                if (list[i].nID > 0)
                {
                    m_ClothingData.Add(list[i]);
                }
            }
            list = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(AttireTle.EAvtPart.NECKLACE);
            for (int i = 0; i < list.Length; ++i)
            {
                if (list[i].nID > 0)
                {
                    m_ClothingData.Add(list[i]);
                }
            }
            list = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(AttireTle.EAvtPart.BRACELET);
            for (int i = 0; i < list.Length; ++i)
            {
                if (list[i].nID > 0)
                {
                    m_ClothingData.Add(list[i]);
                }
            }
            list = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(AttireTle.EAvtPart.WAISTDEC);
            for (int i = 0; i < list.Length; ++i)
            {
                if (list[i].nID > 0)
                {
                    m_ClothingData.Add(list[i]);
                }
            }
            list = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(AttireTle.EAvtPart.ANKLET);
            for (int i = 0; i < list.Length; ++i)
            {
                if (list[i].nID > 0)
                {
                    m_ClothingData.Add(list[i]);
                }
            }
            list = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(AttireTle.EAvtPart.SPECIAL);
            for (int i = 0; i < list.Length; ++i)
            {
                if (list[i].nID > 0)
                {
                    m_ClothingData.Add(list[i]);
                }
            }
            list = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(AttireTle.EAvtPart.BAG);
            for (int i = 0; i < list.Length; ++i)
            {
                if (list[i].nID > 0)
                {
                    m_ClothingData.Add(list[i]);
                }
            }
        }
        else
        {
            AttireInst[] list = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(m_Part);
            for (int i = 0; i < list.Length; ++i)
            {
                if (list[i].nID > 0)
                {
                    m_ClothingData.Add(list[i]);
                }
            }
        }

        // 数据刷新到UI上
        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            if (i >= m_ClothingData.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetClothingData", m_ClothingData[i], SendMessageOptions.DontRequireReceiver);
            }
        }

        // 分页方式
        if (m_ClothingData.Count % m_nElementNumPerPage == 0)
        {
            m_nMaxPageNum = m_ClothingData.Count / m_nElementNumPerPage;
        }
        else
        {
            m_nMaxPageNum = m_ClothingData.Count / m_nElementNumPerPage + 1;
        }

        if ( m_nMaxPageNum < 1)
        {
            m_nMaxPageNum = 1;
        }

        // Only the page number resets here; the grid position is moved back only by Reset.
        m_nCurPageNum = 1;
        PageNumInfo info = new PageNumInfo();
        info.nCurPage = m_nCurPageNum;
        info.nMaxPage = m_nMaxPageNum;
        m_PageLabel.SendMessage("SetPage", info, SendMessageOptions.DontRequireReceiver);
        // One frame per page is shown, limited to the frames created in Start.
        for (int i = 0; i < m_FrameList.Count; ++i)
        {
            if (i < m_nMaxPageNum)
            {
                m_FrameList[i].SetActive(true);
            }
            else
            {
                m_FrameList[i].SetActive(false);
            }
        }
    }

    private void DragEvent(Vector2 delta)
    {
        // The delta is divided by screen height and doubled before it is added.
        m_ftDragDistance += delta.x / Screen.height * 2;
    }

    private void PressEvent(bool isDown)
    {
        // Only the release acts. A leftward drag past -0.01 goes to the next page and a rightward
        // one past 0.01 to the previous page; each moves the target one page step, within
        // 1..m_nMaxPageNum. A drag within 0.01 of zero is neither cleared nor acted on.
        if (!isDown)
        {
            if (m_ftDragDistance < -0.01f)
            {
                m_ftDragDistance = 0.0f;
                if (m_nCurPageNum < m_nMaxPageNum)
                {
                    m_nCurPageNum++;
                    m_vDestPos.x -= 1.1250004f;
                }
            }
            else if (m_ftDragDistance > 0.01f)
            { 
                m_ftDragDistance = 0.0f;
                if (m_nCurPageNum > 1)
                {
                    m_nCurPageNum--;
                    m_vDestPos.x += 1.1250004f;
                }
            }

            // The page label is refreshed on every release, whether or not the page changed.
            PageNumInfo info = new PageNumInfo();
            info.nCurPage = m_nCurPageNum;
            info.nMaxPage = m_nMaxPageNum;
            m_PageLabel.SendMessage("SetPage", info, SendMessageOptions.DontRequireReceiver);
        }
    }
}
