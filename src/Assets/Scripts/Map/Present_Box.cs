/*
 * Shows a map present box as locked, not yet collected or collected, and opens the box preview
 * window when selected. Reset reads the box's point record and outpost data. The box is locked
 * while m_nPointID is above the player's highest unlocked point; otherwise its prize flag decides
 * whether the not-collected marker shows. SelectOne passes the flags from the last Reset, with the
 * current map's pass values, to BoxPreviewWindow.
 */
using UnityEngine;

public class Present_Box : MonoBehaviour
{
    private OutpostCtx m_Data = new OutpostCtx();       //数据
    private bool m_bLock = true;          //是否锁定
    /// <summary>
    /// Stays true until an unlocked Reset finds a prize value other than 1.
    /// </summary>
    private bool m_bHasGet = true;        //是否领取

    public int m_nPresent_ID = 0;        //地点的ID
    public int m_nPointID = 0;

    public GameObject m_Box_Obj;       //宝箱
    public GameObject m_Lock_Obj;        //宝箱锁
    public GameObject m_NoGet_Obj;       //未领取
    void Start()
    {

    }
    //---------------------
    void Update()
    {

    }
    //---------------------
    private void Reset()
    {
        MissionPoint mission = Singleton<MapHelper>.InStance().FindMapMissionPoint(m_nPointID);
        if (mission == null)
        {
            // If the point or the outpost data is missing, the whole box is deactivated.
            gameObject.SetActive(false);
            return;
        }

        m_Data = Singleton<OutpostHelper>.InStance().FindOutpostCtx(m_nPresent_ID);
        if (m_Data == null)
        {
            gameObject.SetActive(false);
            return;
        }

        // Both markers are cleared first so that only the state chosen below shows.
        m_Lock_Obj.SetActive(false);
        m_NoGet_Obj.SetActive(false);
        if (m_nPointID > Singleton<PlayerHelper>.InStance().nMaxActivePoint)
        {
            m_Lock_Obj.SetActive(true);
            m_bLock = true;
        }
        else
        {
            m_bLock = false;
            // A prize value of 1 counts as collected; any other value shows the not-collected
            // marker.
            if (m_Data.prize == 1)
            {
                m_bHasGet = true;
            }
            else
            {
                m_NoGet_Obj.SetActive(true);
                m_bHasGet = false;
            }
        }
    }
    //---------------------------
    private void SelectOne()
    {
        MissionMap data = Singleton<MapHelper>.InStance().FindMissionMap(Singleton<PlayerHelper>.InStance().nMap);
        if (data == null)
        {
            return;
        }
        Base.GetInit().GetWindow("Panel-BoxPreviewWindow").SetActive(true);
        // The preview gets the outpost ctx, the flags from Reset, the present box type, and the
        // current map's nPassVal and nPassEva.
        Base.GetInit().GetWindow("Panel-BoxPreviewWindow").GetComponent<BoxPreviewWindow>()
            .SetData(m_Data.ctx, m_bLock, m_bHasGet, (int)EBoxType.EBOX_TYPE_PRESENT, data.nPassVal, data.nPassEva, m_nPresent_ID);
    }
    //---------------------------
}
