/*
 * One row of the map switch list. SetMapData shows the map's name, marks the player's current map
 * and enables the switch button's collider only for active maps. SelectOne may first require a
 * downloaded resource pack, then starts a loading overlay and calls ToSwitch after a delay to move
 * the player. MapSwitch_Tip builds a requirement text from the previous map and shows it in the
 * tip window.
 */
using UnityEngine;

public class MapSwitch_Element : MonoBehaviour {

    public GameObject m_CurMap_Sign;
    public GameObject m_Name_Label;
    public GameObject m_Button_Switch;
    /// <summary>
    /// Starts non-null, so SelectOne's null check passes even before SetMapData has been called.
    /// </summary>
    MissionMap m_Map_Tle = new MissionMap();
    /// <summary>
    /// Kept in a field so OpenDownResWindow, run later as a dialog callback, receives the same
    /// range name.
    /// </summary>
    string mLevelName = string.Empty;

    void SetMapData(MissionMap data)
    {
        m_Map_Tle = data;
        m_Name_Label.GetComponent<UILabel>().text = m_Map_Tle.strName;
        if (m_Map_Tle.nID == Singleton<PlayerHelper>.InStance().nMap)
        {
            m_CurMap_Sign.SetActive(true);
        }
        else
        {
            m_CurMap_Sign.SetActive(false);
        }
        // The collider decides whether the switch button can be clicked; an isActive of 0 or less
        // disables it.
        if (m_Map_Tle.isActive > 0)                         //1 开启 0未开启
        {
            m_Button_Switch.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            m_Button_Switch.GetComponent<BoxCollider>().enabled = false;
        }
        // Toggling the button off and on reruns its own disable and enable handling after the
        // collider change.
        m_Button_Switch.SetActive(false);
        m_Button_Switch.SetActive(true);
    }
    void SelectOne()
    {
        if (m_Map_Tle != null)
        {
            // Selecting the map the player is already on does nothing.
            if (m_Map_Tle.nID == Singleton<PlayerHelper>.InStance().nMap)
            {
                return;
            }
            if (m_Map_Tle.nID > 2)
            {
                int preLevel = (m_Map_Tle.nID - 1);
                // For nID 5 the name becomes "41~50". The PlayerPrefs key appends "isEnter" and
                // CommonData.dwonResKey, and a stored value below 1, including the default 0 when
                // absent, blocks the switch.
                mLevelName = preLevel + "1~" + (m_Map_Tle.nID * 10);
                int value = PlayerPrefs.GetInt(mLevelName + "isEnter" + CommonData.dwonResKey);
                if (value < 1)
                {
                    // The dialog receives OpenDownResWindow as a callback and returns without
                    // switching.
                    CueWindow.GetInit().Open(string.Format("进入该章节需要下载资源包，请先下载{0}关资源包，下载期间暂时不能进入下一章，是否前往下载？是/否", mLevelName), E_CueType.TwoButton, OpenDownResWindow, null, "确定", "取消", null);
                    return;
                }
            }

            // The 1.45 s Invoke gives the loading overlay time to appear before ToSwitch changes
            // the map; DeleteLevel is sent right away.
            SmallLoading.GetInit().Open(5.0f, true);
            Invoke("ToSwitch", 1.45f);
            Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
        }
    }
    void OpenDownResWindow()
    {
        DownResWindow.GetInit().Open(mLevelName);
    }
    void ToSwitch()
    {
        // The current point becomes the map's first point. The player's mission point is updated
        // only when that point exists and has a nonzero mission ID.
        GameData.m_nCurPoint = m_Map_Tle.nFirstPoint;
        MissionPoint mpoint = Singleton<MapHelper>.InStance().FindMapMissionPoint(GameData.m_nCurPoint);
        if (mpoint != null)
        {
            if (mpoint.nMissionID != 0)
            {
                Singleton<PlayerHelper>.InStance().mPoint = mpoint.nMissionID;
            }
        }
        Singleton<PlayerHelper>.InStance().nMap = m_Map_Tle.nID;
        Base.GetInit().GetWindow("Panel-MapSwitchWindow").SetActive(false);
        // ChangeLevel is sent after nMap is updated so the receiver sees the new map.
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }

    void MapSwitch_Tip()
    {
        // The requirement comes from the map with the previous ID, and no tip is shown when that
        // map is absent.
        MissionMap PreMap = Singleton<MapHelper>.InStance().FindMissionMap(m_Map_Tle.nID - 1);
        if (PreMap == null)
        {
            return;
        }
        string tipStr = string.Empty;
        // Conditions 1 to 4 insert the previous map's name and the required value between
        // localized pieces. Condition 5 uses only the value, and any other condition leaves the
        // text empty yet still shows the window.
        switch (PreMap.nPassCondition)
        {
            //1 上一关星星数 2 上一关金星数 3 上一关银星数 4 上一关铜星数 5 上一关防御得分
            case 1://星星数
                tipStr += LanguageHelper.InStance().FindLanguage(50542);
                tipStr += string.Format("{0}",PreMap.strName);
                tipStr += LanguageHelper.InStance().FindLanguage(50543);
                tipStr += string.Format("{0}", PreMap.nPassVal);
                tipStr += LanguageHelper.InStance().FindLanguage(50544);
                break;
            case 2:
                tipStr += LanguageHelper.InStance().FindLanguage(50545);
                tipStr += string.Format("{0}", PreMap.strName);
                tipStr += LanguageHelper.InStance().FindLanguage(50546);
                tipStr += string.Format("{0}", PreMap.nPassVal);
                tipStr += LanguageHelper.InStance().FindLanguage(50547);
                break;
            case 3:
                tipStr += LanguageHelper.InStance().FindLanguage(50548);
                tipStr += string.Format("{0}", PreMap.strName);
                tipStr += LanguageHelper.InStance().FindLanguage(50549);
                tipStr += string.Format("{0}", PreMap.nPassVal);
                tipStr += LanguageHelper.InStance().FindLanguage(50550);
                break;
            case 4:
                tipStr += LanguageHelper.InStance().FindLanguage(50551);
                tipStr += string.Format("{0}", PreMap.strName);
                tipStr += LanguageHelper.InStance().FindLanguage(50552);
                tipStr += string.Format("{0}", PreMap.nPassVal);
                tipStr += LanguageHelper.InStance().FindLanguage(50553);
                break;
            case 5:
                tipStr += LanguageHelper.InStance().FindLanguage(50554);
                tipStr += string.Format("{0}", PreMap.nPassVal);
                tipStr += LanguageHelper.InStance().FindLanguage(50555);
                break;
            default:
                break;
        }
        // Toggling the tip window off and on restarts it before Reset delivers the new text.
        Base.GetInit().GetWindow("Panel-AchieveTipWindow").SetActive(false);
        Base.GetInit().GetWindow("Panel-AchieveTipWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-AchieveTipWindow").SendMessage("Reset", tipStr, SendMessageOptions.DontRequireReceiver);
    }
}
