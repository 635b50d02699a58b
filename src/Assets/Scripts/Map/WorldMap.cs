/*
 * Runs the world-map panel: it shows the current chapter name and leads to the chapter list, a
 * chapter switch, the mission ranking or free dress-up. Each Reset refreshes the chapter label. No
 * more than once per 3600 s of Time.time, across all instances, it also asks the server for
 * tidings, activities and unclaimed prizes and fills GameData's shared lists. The switch, ranking
 * and dress-up paths open the loading cover first and use Invoke to run the next step 1.45 s
 * later.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

public class WorldMap : MonoBehaviour
{
    //上次请求消息中心的时间
    public static float m_ftLastMsgCenterTime = -60 * 60;
    //消息中心刷新间隔 3600s
    private const float m_ftMsgCenterInterval = 60 * 60;

    public GameObject m_Label_MapName;

    private void Reset()
    {
        ResetMapInfo();

        // Skips both requests until 3600 s have passed since the last send. If the last send was
        // at 100 s, a Reset at 2000 s returns here and one at 3700 s goes on.
        if (m_ftLastMsgCenterTime + m_ftMsgCenterInterval > Time.time)
        {
            return;
        }
        // The time is stamped before any reply arrives, so a failed request still waits a full
        // interval before the next try.
        m_ftLastMsgCenterTime = Time.time;

        //请求消息和活动
        CSAskTidings sPacket = new CSAskTidings();
        sPacket.status = 1;
        sPacket.uid = Singleton<PlayerHelper>.InStance().mUID;

        UnityHttpHelper.InStance().Post(sPacket, 10000, (JObject resp) =>
        {
            int nResult = (int)resp["result"];
            // Result 2 is Notice.ENotice_OK. Any other code is shown as a notice, and the old
            // message list and activities are kept.
            if (nResult == 2)
            {
                GameData.m_MessageCenter.Clear();
                JArray tidings = JArray.Parse(resp["tidings"].ToString());
                for (int i = 0; i < tidings.Count; i++)
                {
                    LadiesTidings tiding = new LadiesTidings();
                    tiding.indx = (int)tidings[i]["indx"];
                    tiding.type = (int)tidings[i]["type"];
                    tiding.param = (string)tidings[i]["param"];
                    tiding.time = (string)tidings[i]["time"];
                    GameData.m_MessageCenter.Add(tiding);
                }

                // The online-gift request is made only when the newly loaded activities contain
                // the online-gift activity.
                Singleton<ActivitiesHelper>.InStance().Initialize(resp["activities"]);
                if (null != Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_OnlineGift))
                {
                    Singleton<OnlineGiftHelper>.InStance().OnAskOnlineGiftInitialize(null);
                }
            }
            else
            {
                GameData.ShowNotice(nResult);
            }
        });

        //请求奖励中心 (未领取的奖励)
        CSAskPrize sPrize = new CSAskPrize();
        sPrize.flag = 0;
        sPrize.uid = Singleton<PlayerHelper>.InStance().mUID;

        UnityHttpHelper.InStance().Post(sPrize, 10000, (JObject resp) =>
        {
            // The prize list is replaced only on success; a failure leaves the old list and shows
            // nothing.
            if ((int)resp["result"] == 2)
            {
                GameData.m_PrizeCenter = resp["prizes"].ToObject<List<LaidesPrize>>();
            }
        });
    }

    //当前章节信息
    private void ResetMapInfo()
    {
        MissionMap map = Singleton<MapHelper>.InStance().FindMissionMap(Singleton<PlayerHelper>.InStance().nMap);
        if (map != null)
        {
            m_Label_MapName.GetComponent<UILabel>().text = map.strName;
        }
        else
        {
            m_Label_MapName.GetComponent<UILabel>().text = string.Empty;
        }
    }

    //章节列表
    private void MapSwitch_Open()
    {
        Base.GetInit().GetWindow("Panel-MapSwitchWindow").SetActive(true);
    }

    //切换到当前关卡点通往的章节
    private void Map_Switch()
    {
        // Returns before opening any loading cover if the current point or its target chapter is
        // unknown, so no state changes.
        MissionPoint curMissionPoint = Singleton<MapHelper>.InStance().FindMapMissionPoint(GameData.m_nCurPoint);
        if (curMissionPoint == null)
        {
            return;
        }
        MissionMap map = Singleton<MapHelper>.InStance().FindMissionMap(curMissionPoint.nToWhere);
        if (map == null)
        {
            return;
        }

        SmallLoading.GetInit().Open(5.0f, true);
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);

        // The player moves to the target chapter's first point. mPoint changes only when that
        // point has a non-zero mission ID; otherwise the previous mission stays.
        GameData.m_nCurPoint = map.nFirstPoint;
        MissionPoint mpoint = Singleton<MapHelper>.InStance().FindMapMissionPoint(GameData.m_nCurPoint);
        if (mpoint != null && mpoint.nMissionID != 0)
        {
            Singleton<PlayerHelper>.InStance().mPoint = mpoint.nMissionID;
        }
        Singleton<PlayerHelper>.InStance().nMap = map.nID;

        // ChangeLevel runs 1.45 s after DeleteLevel, while the 5 s loading cover is still up.
        Invoke("ToSwitch", 1.45f);
    }

    private void ToSwitch()
    {
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }

    //关卡排行
    private void MissionTaxis_Open()
    {
        SmallLoading.GetInit().Open(5.0f, true);
        Invoke("ToMissionTaxis", 1.45f);
    }

    private void ToMissionTaxis()
    {
        gameObject.SetActive(false);
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetWindow("Panel-MissionTaxis").SetActive(true);
    }

    //自由换装
    private void FreeChange_Open()
    {
        SmallLoading.GetInit().Open(5.0f, true);
        Invoke("ToFreeChange", 1.45f);
    }

    private void ToFreeChange()
    {
        gameObject.SetActive(false);
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);

        AvtData avt = GameData.m_Avt;
        avt.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
        avt.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth;
        avt.nTattoo_ID = Singleton<PlayerHelper>.InStance().mAdorn;

        Base.GetInit().m_Girl.SetActive(true);
        // The girl is hidden, given the avatar and room background, and only then shown.
        Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Reset", avt, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Change_BG", GameData.GetCurRoomBGResID(), SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(true);
        Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("Reset", EUI_Type.FreeChange, SendMessageOptions.DontRequireReceiver);
    }
}
