/*
 * Drives one mission point on a map. It looks up its point record by m_nPointID and compares the
 * record's nID with the player's highest unlocked point. From that it switches the background,
 * grade badge, effects and the star state of each attached path object. Path objects are driven
 * only through SendMessage("SetStar", n), where -1 hides, 0 shows locked, 1 shows unlocked and 2
 * shows unlocked with its effect. ShowPoint plays an unlock animation by lighting paths one by one
 * through a repeating invoke of ShowPath, which ends by calling SetElement. SelectOne and
 * SelectUnActive ignore taps for 6.5 seconds after this point last received ShowPoint.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Map_Point : MonoBehaviour
{
    /// <summary>
    /// Replaced by the lookup in Reset; SetElement, SelectOne and ShowPoint all read this record,
    /// so Reset must run before them.
    /// </summary>
    private MissionPoint m_Point_Tle = new MissionPoint();

    public GameObject m_TpEffect;
    //--------------------------------------
    public bool m_bTransport = false;
    /// <summary>
    /// Sent to the parent's Girl_Move handler when this point is selected.
    /// </summary>
    public int m_nMap_Index = 0;
    public int m_nPointID = 0;
    public GameObject m_BG_Disable;
    public GameObject m_BG_Enable;
    public GameObject m_BG_S;              //S级的背景
    public GameObject m_BG_A;              //A级的背景
    public GameObject m_BG_B;              //B级的背景
    public GameObject m_BG_C;              //C级的背景
    public GameObject m_BG_F;              //F级的背景
    public GameObject m_S_Obj;
    public GameObject m_SS_Obj;
    public GameObject m_SSS_Obj;
    public GameObject m_A_Obj;
    public GameObject m_B_Obj;
    public GameObject m_C_Obj;
    public GameObject m_F_Obj;
    public GameObject m_Unlock_Effect;
    public GameObject m_Switch_Effect;
    public GameObject m_Max_Effect;
    //--------------------------------------
    public List<GameObject> m_Path_List = new List<GameObject>();  //这个点相关的路径集合
    /// <summary>
    /// Starts at -1 so the first increment in ShowPath lands on index 0.
    /// </summary>
    private int m_nPathIndex = -1;
    /// <summary>
    /// Set far in the past so that -3600 + 6.5 is below any Time.time, and taps work from game
    /// start until ShowPoint sets a real time.
    /// </summary>
    private float m_ftLockTime = -3600;
    //--------------------------------------
    private void Reset()
    {
        m_Point_Tle = Singleton<MapHelper>.InStance().FindMapMissionPoint(m_nPointID);
        if (m_Point_Tle == null)
        {
            // With no point record, every part of the point is hidden and SetElement is skipped.
            HideAll();
            return;
        }
        SetElement();
    }
    //---------------------------------
    private void HideAll()
    {
        m_Unlock_Effect.SetActive(false);
        m_Switch_Effect.SetActive(false);
        m_Max_Effect.SetActive(false);
        if (null != m_TpEffect)
        {
            m_TpEffect.SetActive(false);
        }

        m_S_Obj.SetActive(false);
        m_SS_Obj.SetActive(false);
        m_SSS_Obj.SetActive(false);
        m_A_Obj.SetActive(false);
        m_B_Obj.SetActive(false);
        m_C_Obj.SetActive(false);
        m_F_Obj.SetActive(false);

        m_BG_Disable.SetActive(false);
        m_BG_Enable.SetActive(false);
        m_BG_S.SetActive(false);
        m_BG_A.SetActive(false);
        m_BG_B.SetActive(false);
        m_BG_C.SetActive(false);
        m_BG_F.SetActive(false);

        // Paths are set to -1, which hides both stars and the effect on each path.
        for (int i = 0; i < m_Path_List.Count; ++i)
        {
            m_Path_List[i].SendMessage("SetStar", -1, SendMessageOptions.DontRequireReceiver);
        }
    }
    //设置这个任务点的状态
    private void SetElement()
    {
        // Locked when nID is above the highest unlocked point. Example: with nMaxActivePoint 12,
        // nID 13 is locked, while nID 12 is unlocked and also gets the max effect below.
        if (m_Point_Tle.nID > Singleton<PlayerHelper>.InStance().nMaxActivePoint)
        {
            HideAll();
            m_BG_Disable.SetActive(true);
            if (m_bTransport)
            {
                // The transport effect shows only on transport points that are still locked, and
                // only if one is assigned.
                if (null != m_TpEffect)
                {
                    m_TpEffect.SetActive(true);
                }
            }

            for (int i = 0; i < m_Path_List.Count; ++i)
            {
                m_Path_List[i].SendMessage("SetStar", 0, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            // HideAll runs first in both branches so that nothing from an earlier state stays
            // visible.
            HideAll();
            m_BG_Enable.SetActive(true);
            for (int i = 0; i < m_Path_List.Count; ++i)
            {
                m_Path_List[i].SendMessage("SetStar", 1, SendMessageOptions.DontRequireReceiver);
            }

            // 关卡的记录
            if (m_Point_Tle.nID == Singleton<PlayerHelper>.InStance().nMaxActivePoint)
            {
                m_Max_Effect.SetActive(true);
            }

            // A point with no mission ID shows the switch effect instead of a grade.
            if (m_Point_Tle.nMissionID == 0)
            {
                m_Switch_Effect.SetActive(true);
            }
            else
            {
                EMissionEvaLV eValue = EMissionEvaLV.EMISSIONEVA_LV_NONE;

                MissionStatus tmpStatus = Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(m_Point_Tle.nMissionID);
                // No status means no recorded score: eValue stays NONE, the switch reaches
                // default, and only the plain enabled background shows.
                if (tmpStatus == null)
                {
                    eValue = EMissionEvaLV.EMISSIONEVA_LV_NONE;
                }
                else
                {
                    eValue = Common.MissionEvaLvByScore(tmpStatus.score);
                    // A recorded score replaces the plain enabled background with the grade
                    // background chosen below; a score mapping to NONE leaves neither showing.
                    m_BG_Enable.SetActive(false);
                }
                switch (eValue)
                {
                    // S, SS and SSS share the S background and differ only in their badge.
                    case EMissionEvaLV.EMISSIONEVA_LV_S:
                        m_BG_S.SetActive(true);
                        m_S_Obj.SetActive(true);
                        break;
                    case EMissionEvaLV.EMISSIONEVA_LV_SS:
                        m_BG_S.SetActive(true);
                        m_SS_Obj.SetActive(true);
                        break;
                    case EMissionEvaLV.EMISSIONEVA_LV_SSS:
                        m_BG_S.SetActive(true);
                        m_SSS_Obj.SetActive(true);
                        break;
                    case EMissionEvaLV.EMISSIONEVA_LV_A:
                        m_A_Obj.SetActive(true);
                        m_BG_A.SetActive(true);
                        break;
                    case EMissionEvaLV.EMISSIONEVA_LV_B:
                        m_B_Obj.SetActive(true);
                        m_BG_B.SetActive(true);
                        break;
                    case EMissionEvaLV.EMISSIONEVA_LV_C:
                        m_C_Obj.SetActive(true);
                        m_BG_C.SetActive(true);
                        break;
                    case EMissionEvaLV.EMISSIONEVA_LV_F:
                        m_F_Obj.SetActive(true);
                        m_BG_F.SetActive(true);
                        break;
                    default:
                        break;
                }
            }
        }
    }
    //---------------------------------
    private void SelectOne()
    {
        // Example: after ShowPoint at Time.time 100, taps are ignored until 106.5.
        if (m_ftLockTime + 6.5f > Time.time)
        {
            Debug.Log("新任务点激活，锁定中");
        }
        else
        {
            // ToSwitchMap reads m_nCurPoint later to find the selected point.
            GameData.m_nCurPoint = m_nPointID;
            transform.parent.SendMessage("Girl_Move", m_nMap_Index, SendMessageOptions.DontRequireReceiver);

            // mPoint is only overwritten for points that carry a mission.
            if (m_Point_Tle.nMissionID != 0)
            {
                Singleton<PlayerHelper>.InStance().mPoint = m_Point_Tle.nMissionID;
            }
        }
    }
    //---------------------------------
    private void SelectUnActive()
    {
        if (m_ftLockTime + 6.5f > Time.time)
        {
            Debug.Log("新任务点激活，锁定中");
            return;
        }

        // The tip needs the current map's record; without it the tap does nothing.
        MissionMap mapMission = Singleton<MapHelper>.InStance().FindMissionMap(Singleton<PlayerHelper>.InStance().nMap);
        if (mapMission == null)
        {
            return;
        }

        if (m_bTransport)
        {
            string strInfo = String.Empty;
            // The transport tip embeds the map's nPassVal in the text, e.g. 20 gives a message
            // asking for 20 S grades.
            strInfo = "完成本地图所有关卡，并获得";
            strInfo += mapMission.nPassVal;
            strInfo += "个S才可以解锁哦～";
            // The tip window is activated first and then given its text through Reset.
            Base.GetInit().GetWindow("Panel-NewbieTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-NewbieTipWindow").SendMessage("Reset", strInfo, SendMessageOptions.DontRequireReceiver);

        }
        else
        {
            Base.GetInit().GetWindow("Panel-NewbieTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-NewbieTipWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50152), SendMessageOptions.DontRequireReceiver);
        }
    }
    //---------------------------------
    private void ShowPoint(int nID)
    {
        // The lock time is set on every point that receives ShowPoint, matched or not, so all of
        // them ignore taps for the next 6.5 seconds.
        m_ftLockTime = Time.time;

        // Only the point whose nID matches shows as locked and plays the path animation.
        if (nID == m_Point_Tle.nID)
        {
            HideAll();
            m_BG_Disable.SetActive(true);

            for (int i = 0; i < m_Path_List.Count; ++i)
            {
                m_Path_List[i].SendMessage("SetStar", 0, SendMessageOptions.DontRequireReceiver);
            }

            m_nPathIndex = -1;
            // The first ShowPath runs after 0.5 s and then every 0.4 s. With 3 paths, paths 0 to 2
            // light at 0.5, 0.9 and 1.3 s, and at 1.7 s the index reaches 3 and the animation
            // finishes.
            InvokeRepeating("ShowPath", 0.5f, 0.4f);
        }
    }
    //---------------------------------
    private void ShowPath()
    {
        ++m_nPathIndex;
        if (m_nPathIndex < m_Path_List.Count)
        {
            m_Path_List[m_nPathIndex].SendMessage("SetStar", 2, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // The unlock effect is turned on after SetElement because the HideAll inside
            // SetElement switches it off.
            SetElement();
            CancelInvoke("ShowPath");
            m_Unlock_Effect.SetActive(true);
        }
    }
}
