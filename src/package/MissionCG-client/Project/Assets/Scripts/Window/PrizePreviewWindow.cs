/*
 * Drives the prize preview panel for the mission at the player's current point. Reset looks up
 * that mission's table entry and fills the pooled slots with its material drops. It then shows one
 * of two start buttons, depending on whether a status record exists for that point. NormalMission
 * and QuickMission both refuse to start when power is below 3 and open the pay tip panel instead.
 * Otherwise they record the chosen mode in the static m_bQuickMission flag, hide this panel and
 * the world map, play a start effect and open a loading cover. After a 1.45 s Invoke delay,
 * ToMission_Normal or ToMission_Quick deletes this panel and opens the next screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrizePreviewWindow : MonoBehaviour
{
    public GameObject   m_Scale_Obj;
    public GameObject   m_Label_MissionName;
    public UILabel      m_Label_Info_0;
    public UILabel      m_Label_Info_1;
    public GameObject   m_Case_Normal;
    public GameObject   m_Case_Normal_Quick;
    public GameObject   m_Scroll_Obj;
    /// <summary>
    /// Pre-placed slots. Reset shows the first N of them for N materials and hides the rest, so
    /// materials beyond the slot count are not shown.
    /// </summary>
    public List<GameObject> m_ElementList = new List<GameObject>();

    /// <summary>
    /// Static so it outlives this panel, which is deleted on both start paths. NormalMission sets
    /// it to false and QuickMission sets it to true.
    /// </summary>
    public static bool m_bQuickMission = false;
    // Use this for initialization
    void Start ()
    {
        m_Label_Info_0.text = "完成本关卡后有一定几率掉落以下素材哟";
        m_Label_Info_1.text = "素材掉落预览";
    }

    /// <summary>
    /// Runs each time the panel is opened through SendMessage, so it hides both start cases first.
    /// If no mission entry exists for the point, it returns with both cases hidden and the slots
    /// left as they were.
    /// </summary>
    void Reset()
    {
        m_Case_Normal.SetActive(false);
        m_Case_Normal_Quick.SetActive(false);

        MissionHelper.MissionTle tle = MissionHelper.InStance().FindMissionTle(PlayerHelper.InStance().mPoint);
        if (null == tle)
            return;
        m_Label_MissionName.GetComponent<UILabel>().text = tle.mName;

        List<ItemDesc> list = new List<ItemDesc>();

        // Every drop is wrapped as a material-type ItemDesc, so PrizePreview_Element takes its
        // material branch for each slot.
        for (int i = 0; i < tle.materials.Count; ++i)
        {
            ItemDesc desc = new ItemDesc();
            desc.type = (int)EGameItemType.EITEM_TYPE_MATERIAL;
            desc.FillParam(tle.materials[i], 1);
            list.Add(desc);
        }

        // Example: with 5 slots and 3 materials, slots 0 to 2 get data and slots 3 and 4 are
        // hidden.
        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            if (i >= list.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].GetComponent<PrizePreview_Element>().SetData(list[i]);
            }
        }
        
        // Snaps the scroll view back after the number of visible slots changes;
        // DontRequireReceiver keeps this silent if nothing handles it.
        m_Scroll_Obj.SendMessage("ResetPosition", SendMessageOptions.DontRequireReceiver);

        // A null status shows only the normal case and any status record shows only the quick
        // case, so exactly one is active after a full Reset.
        MissionStatus m_Status = PlayerMissionHelper.InStance().FindMapMissionStatus(PlayerHelper.InStance().mPoint);
        if (null == m_Status)
        {
            m_Case_Normal.SetActive(true);
        }
        else
        {
            m_Case_Normal_Quick.SetActive(true);
        }
    }

    void NormalMission()
    {
        // The power check comes before any state change, so a refused start leaves the flag and
        // the panels untouched.
        if (PlayerHelper.InStance().GetPower() < 3)
        {
            Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Power, SendMessageOptions.DontRequireReceiver);
            return;
        }

        m_bQuickMission = false;

        Base.GetInit().GetWindow("Panel-PrizePreview").SetActive(false);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);

        // The start effect is destroyed after 3 seconds. If the resource is missing, the
        // transition continues without it.
        Object prefab = Resources.Load("mission-start");
        if (null != prefab)
        {
            GameObject obj = GameObject.Instantiate(prefab) as GameObject;
            Destroy(obj, 3.0f);
        }

        Base.GetInit().GetWindow("Panel-Cover-ChangeAttire").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-Mission-2").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        SmallLoading.GetInit().Open(5.0f);
        // Invoke finds the callback by name, so this string must match ToMission_Normal exactly;
        // the delay lets the loading cover appear before the swap.
        Invoke("ToMission_Normal", 1.45f);
    }

    void ToMission_Normal()
    {
        Base.GetInit().DeleteWindow("Panel-PrizePreview");

        Base.GetInit().GetWindow("Panel-Mission").SetActive(true);
        Base.GetInit().GetWindow("Panel-Mission").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    void QuickMission()
    {
        if (PlayerHelper.InStance().GetPower() < 3)
        {
            Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Power, SendMessageOptions.DontRequireReceiver);
            return;
        }
        m_bQuickMission = true;

        Base.GetInit().GetWindow("Panel-PrizePreview").SetActive(false);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);

        Object prefab = Resources.Load("mission-start");
        if (null != prefab)
        {
            GameObject obj = GameObject.Instantiate(prefab) as GameObject;
            Destroy(obj, 3.0f);
        }

        SmallLoading.GetInit().Open(5.0f);
        Invoke("ToMission_Quick", 1.45f);
    }

    void ToMission_Quick()
    {
        Base.GetInit().DeleteWindow("Panel-PrizePreview");
        // The mission entry is looked up again here rather than kept from Reset. If it is missing,
        // the method stops after this panel has already been deleted.
        MissionHelper.MissionTle tle = MissionHelper.InStance().FindMissionTle(PlayerHelper.InStance().mPoint);
        if (null == tle)
            return;

        StatAgent.startLevel(tle.mMissionID.ToString());

        List<int> m_Array = new List<int>();

        // The mission's prefix values build the avatar; afterwards the eyes, mouth and adornment
        // are replaced with the player's own choices.
        for (int i = 0; i < tle.mPrefix.Length; ++i)
        {
            m_Array.Add(tle.mPrefix[i]);
        }

        AvtData m_AvtData = GameData.ConvertToAvtDataFromArray(m_Array);
        m_AvtData.nEye_ID = PlayerHelper.InStance().mEyes;
        m_AvtData.nMouth_ID = PlayerHelper.InStance().mMouth;
        m_AvtData.nTattoo_ID = PlayerHelper.InStance().mAdorn;

        // SendMessage runs synchronously, so these steps happen in order: HideAll clears the girl,
        // Reset applies the avatar, the background is set, then ShowGirl reveals her.
        Base.GetInit().m_Girl.SetActive(true);
        Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Reset", m_AvtData, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Change_BG", GameData.GetCurRoomBGResID(), SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(true);
        Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("Reset", EUI_Type.MissionChange, SendMessageOptions.DontRequireReceiver);

        // A time limit of 0 means no limit, so only a nonzero limit opens the ready panel on top
        // of the clothing panel.
        if (tle.mTimeLimit == 0) //无时间限制
        {
        }
        else
        {
            Base.GetInit().GetWindow("Panel-1v1-ReadyToGo").SetActive(true);
            Base.GetInit().GetWindow("Panel-1v1-ReadyToGo").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        }
    }

    void Close()
    {
        // The end animation gets 0.5 s to play before ToDelete removes the panel.
        m_Scale_Obj.GetComponent<Animator>().Play("end");
        Invoke("ToDelete", 0.5f);
    }

    void ToDelete()
    {
        Base.GetInit().DeleteWindow("Panel-PrizePreview");
    }

}
