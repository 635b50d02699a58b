/*
 * Builds a scrolling column of attire entries and shows a detail popup when an entry is held.
 * Start creates the element pool and sends scroll limits to other components on this object by
 * SendMessage. SetClothingData sorts the items by unlocking mission, fills the pool, places the
 * depot button, and sends the new maximum scroll. PressOne fills the popup and starts a hold
 * timer. ShowAttireInfo shows the popup once the press lasts 0.5 s, and drags or releases push the
 * timer far into the future.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Clothing : MonoBehaviour
{
    /// <summary>
    /// Converts the pixel constants to world units. For example, the spacing of 320 × 0.001041667
    /// is about 0.3333 units per row.
    /// </summary>
    private const float PixelToWorld = 0.001041667f;

    public GameObject m_Label_Title;
    public GameObject m_AttireInfo_Obj;
    public GameObject m_IconObj;
    public GameObject m_NameLabel;
    public GameObject m_InfoLabel;
    /// <summary>
    /// The time the current press began. Setting it to now + 3600 s hides the popup for an hour,
    /// which acts as "no press".
    /// </summary>
    private float m_ftPressTime;
    public GameObject m_Element_Prefab;
    public GameObject m_PosObj;
    private float m_ftMaxTop;
    private float m_ftDest_Y;
    public GameObject m_Button_ToDepot;
    public List<GameObject> m_Lv_List = new List<GameObject>();
    private List<AttireTle> m_Data = new List<AttireTle>();
    private List<GameObject> m_ElementList = new List<GameObject>();
    private int m_nElementNum = 300;
    private float m_ftVSpace = 320f;
    private int m_nElementNumPerPage = 3;
    private float m_ftMinTop = 820f;

    void Start()
    {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage((int)eLanguage.UI_CLOTHING_TITLE);
        // The pool size comes from DepotWindow, so the 300 above is used only if that call does
        // not replace it.
        m_nElementNum = DepotWindow.GetElementMax();
        Vector3 pos = m_PosObj.transform.position;
        float step = m_ftVSpace * PixelToWorld;
        for (int i = 0; i < m_nElementNum; i++)
        {
            GameObject element = (GameObject)Instantiate(m_Element_Prefab, pos, Quaternion.identity);
            element.transform.parent = m_PosObj.transform;
            element.name = string.Format("element-{0}", i);
            // Elements get 1-based indexes, while their list positions are 0-based.
            element.SendMessage("SetIndex", i + 1, SendMessageOptions.DontRequireReceiver);
            pos.y -= step;
            m_ElementList.Add(element);
        }
        foreach (GameObject element in m_ElementList)
        {
            element.SetActive(false);
        }
        // Converted to world units here only, so SetClothingData must run after Start or it uses
        // the raw 820.
        m_ftMinTop *= PixelToWorld;
        SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
        m_ftDest_Y = m_ftMinTop;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);
        m_ftPressTime = Time.time + 3600f;
        m_AttireInfo_Obj.SetActive(false);
    }

    void Update()
    {
        ShowAttireInfo();
    }

    /// <summary>
    /// Replaces the list and reuses the pooled elements. Only the first m_ElementList.Count items
    /// are shown.
    /// </summary>
    private void SetClothingData(List<AttireTle> data)
    {
        m_Data = data;
        // sort by the mission that unlocks each item
        for (int pass = 0; pass < m_Data.Count - 1; pass++)
        {
            // A bubble sort that swaps only on strictly greater values, so items with the same
            // mission keep their order.
            for (int j = 0; j < m_Data.Count - 1 - pass; j++)
            {
                if (m_Data[j].nMissionAcitve > m_Data[j + 1].nMissionAcitve)
                {
                    AttireTle tmp = m_Data[j + 1];
                    m_Data[j + 1] = m_Data[j];
                    m_Data[j] = tmp;
                }
            }
        }

        // The scroll goes back to the top, and any remaining scroll motion is cleared, before the
        // entries change.
        m_ftDest_Y = m_ftMinTop;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);
        SendMessage("ResetForce", SendMessageOptions.DontRequireReceiver);
        Vector3 pos = m_PosObj.transform.position;
        pos.y = m_ftDest_Y;
        m_PosObj.transform.position = pos;

        for (int i = 0; i < m_ElementList.Count; i++)
        {
            if (i >= m_Data.Count)
            {
                m_ElementList[i].SetActive(false);
                continue;
            }
            m_ElementList[i].SetActive(true);
            m_ElementList[i].SendMessage("SetClothingData", m_Data[i], SendMessageOptions.DontRequireReceiver);
            // Only the first seven entries get the change icon.
            if (i < 7)
                m_ElementList[i].SendMessage("ShowChangeIcon", SendMessageOptions.DontRequireReceiver);
        }

        // With no items, the button sits just under element 0. With more items than elements, it
        // keeps the default (3, 3, 0).
        pos = new Vector3(3f, 3f, 0f);
        int last = m_Data.Count - 1;
        if (last < 0)
        {
            pos = m_ElementList[0].transform.position;
            pos.x += 0.118f;
            pos.y -= 0.1f;
        }
        else if (last < m_ElementList.Count)
        {
            pos = m_ElementList[last].transform.position;
            pos.x += 0.118f;
            pos.y -= 0.35f;
        }
        m_Button_ToDepot.transform.position = pos;

        // For example, 10 items give about 0.8542 + 0.3333 × 7 ≈ 3.1875. With 2 items the result
        // falls below the minimum and is clamped back to it.
        m_ftMaxTop = m_ftMinTop + m_ftVSpace * PixelToWorld * (m_Data.Count - m_nElementNumPerPage);
        if (m_ftMaxTop < m_ftMinTop)
            m_ftMaxTop = m_ftMinTop;
        SendMessage("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);
        m_ftPressTime = Time.time + 3600f;
        m_AttireInfo_Obj.SetActive(false);
    }

    private void DragEvent(Vector2 delta)
    {
        // A drag cancels a pending hold, so scrolling never opens the popup.
        m_ftPressTime = Time.time + 3600f;
    }

    private void PressEvent(bool isDown)
    {
        if (!isDown)
            m_ftPressTime = Time.time + 3600f;
    }

    private void PressOne(int nID)
    {
        // The icon loads through a callback, while the name, description and level stars are
        // filled at once.
        DownloadManager.GetInit().LoadTexture(nID, (Texture pic) =>
        {
            m_IconObj.GetComponent<UITexture>().mainTexture = pic;
        });
        AttireTle attire = Singleton<AttireTleHelper>.InStance().FindAttireTle(nID);
        string info = string.Empty;
        m_NameLabel.GetComponent<UILabel>().text = attire.strName;
        info += attire.strDesc;
        m_InfoLabel.GetComponent<UILabel>().text = info;
        for (int i = 0; i < m_Lv_List.Count; i++)
        {
            // Exactly the star whose 1-based position equals nLv is shown. A level outside the
            // list shows none.
            m_Lv_List[i].SetActive(i + 1 == attire.nLv);
        }
        m_ftPressTime = Time.time;
    }

    private void ShowAttireInfo()
    {
        // The popup appears once more than 0.5 s has passed since PressOne. Cover_Next is sent
        // only when the popup changes from hidden to shown, not on every frame.
        if (m_ftPressTime + 0.5f < Time.time)
        {
            if (!m_AttireInfo_Obj.activeSelf)
                Base.GetInit().GetWindow("Panel-Cover-Press").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
            m_AttireInfo_Obj.SetActive(true);
        }
        else
        {
            m_AttireInfo_Obj.SetActive(false);
        }
    }
}
