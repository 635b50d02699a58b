/*
 * On click, moves to the map that the currently selected mission point leads to by asking the
 * world map window to run Map_Switch. The point comes from GameData.m_nCurPoint. Nothing happens
 * if the point or its target map record is missing, or if the target is the point's own map.
 * Targets above map 2 first check a PlayerPrefs flag for the matching resource pack; if it is
 * unset, a prompt appears whose confirm button opens the download window.
 */
using UnityEngine;

public class ToSwitchMap : MonoBehaviour
{
    /// <summary>
    /// Kept in a field so the OpenDownResWindow callback can read the pack name after the prompt
    /// closes.
    /// </summary>
    private string mLevelName = string.Empty;

    private void OnClick()
    {
        MissionPoint curMissionPoint = Singleton<MapHelper>.InStance().FindMapMissionPoint(GameData.m_nCurPoint);
        if (curMissionPoint == null)
        {
            return;
        }
        MissionMap mapMission = Singleton<MapHelper>.InStance().FindMissionMap(curMissionPoint.nToWhere);
        if (mapMission == null)
        {
            return;
        }

        if (curMissionPoint.nToWhere == curMissionPoint.nMap)
        {
            return;
        }

        // Maps 1 and 2 switch without any resource pack check.
        if (curMissionPoint.nToWhere > 2)
        {
            int tmpInt = curMissionPoint.nToWhere - 1;
            // Example: nToWhere 5 gives tmpInt 4 and the name "41~50".
            mLevelName = tmpInt + "1~" + (curMissionPoint.nToWhere * 10);
            // GetInt returns 0 for a missing key, so a pack that was never marked counts as not
            // downloaded.
            int tmpIsEnter = PlayerPrefs.GetInt(mLevelName + "isEnter" + CommonData.dwonResKey);
            if (tmpIsEnter < 1)
            {
                // Confirm calls OpenDownResWindow; cancel has no callback, so the map does not
                // switch.
                CueWindow.GetInit().Open(string.Format("进入该章节需要下载资源包，请先下载{0}关资源包，下载期间暂时不能进入下一章，是否前往下载？是/否",mLevelName), E_CueType.TwoButton, OpenDownResWindow, null, "确定", "取消", null);
            }
            else
            {
                Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Map_Switch", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Map_Switch", SendMessageOptions.DontRequireReceiver);
        }
    }
    private void OpenDownResWindow()
    {
        DownResWindow.GetInit().Open(mLevelName);
    }
}
