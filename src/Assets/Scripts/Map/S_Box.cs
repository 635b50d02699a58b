/*
 * Shows an S-grade chest for the current map and opens its preview when selected. Reset reads the
 * current map record and the chest status. The chest is locked while m_nPointID is above the
 * player's highest unlocked point, or while the map's nPassEva is below the chest's val. Otherwise
 * the status flag decides whether the not-collected marker shows. SelectOne sends the chest's
 * prize, the flags from Reset, the required val and the map's nPassEva to BoxPreviewWindow.
 */
using UnityEngine;

public class S_Box : MonoBehaviour
{
    private ChestCtx m_Data = new ChestCtx();       //数据
    private bool m_bLock = true;          //是否锁定
    private bool m_bHasGet = true;        //是否领取

    public int m_nSBoxID = 0;
    public int m_nPointID = 0;

    public GameObject m_Box_Obj;        //宝箱
    public GameObject m_Lock_Obj;       //宝箱锁
    public GameObject m_NoGet_Obj;      //未领取
    void Start()
    {

    }
    //-------------------
    void Update()
    {

    }
    //---------------------
    private void Reset()
    {
        // Uses the current map record rather than a point record; m_nPointID is only compared
        // against the unlocked point.
        MissionMap mission = Singleton<MapHelper>.InStance().FindMissionMap(Singleton<PlayerHelper>.InStance().nMap);
        if (mission == null)
        {
            gameObject.SetActive(false);
            return;
        }

        m_Data = Singleton<LevelChestHelper>.InStance().FindChestStatus(m_nSBoxID);
        if (m_Data == null)
        {
            // A missing chest status deactivates the whole chest.
            gameObject.SetActive(false);
            return;
        }

        m_Lock_Obj.SetActive(false);
        m_NoGet_Obj.SetActive(false);
        if (m_nPointID > Singleton<PlayerHelper>.InStance().nMaxActivePoint)//未开放的判定
        {
            m_Lock_Obj.SetActive(true);
            m_bLock = true;
        }
        else  //开放的领取状态
        {
            // Example: with nPassEva 12 and val 15 the chest stays locked even though its point is
            // reached; at 15 or more it unlocks.
            if (mission.nPassEva < m_Data.val)
            {
                m_Lock_Obj.SetActive(true);
                m_bLock = true;
            }
            else
            {
                m_bLock = false;
                // A flag of 1 counts as collected.
                if (m_Data.flag == 1)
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
    }
    //-------------------
    private void SelectOne()
    {
        MissionMap data = Singleton<MapHelper>.InStance().FindMissionMap(Singleton<PlayerHelper>.InStance().nMap);
        if (data == null)
        {
            return;
        }
        Base.GetInit().GetWindow("Panel-BoxPreviewWindow").SetActive(true);
        // val goes in the position where Present_Box passes the map's nPassVal.
        Base.GetInit().GetWindow("Panel-BoxPreviewWindow").GetComponent<BoxPreviewWindow>()
            .SetData(m_Data.prize, m_bLock, m_bHasGet, (int)EBoxType.EBOX_TYPE_S, m_Data.val, data.nPassEva, m_nSBoxID);
    }
    //------------------
}
