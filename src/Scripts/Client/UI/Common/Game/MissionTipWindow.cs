/*
 * Shows the start dialogue of the player's current mission as a scrollable tip. Start sets the
 * localized title once. Reset looks up the mission for the player's current point and builds
 * coloured speaker and text lines from its start talk IDs. It then sends scroll limits to other
 * components on this same GameObject. Close hides the window and advances the beginner guide
 * overlay one step.
 */
using UnityEngine;

public class MissionTipWindow : MonoBehaviour
{
    public GameObject m_Label_Title = null;
    public GameObject m_Text_Label = null;

    // 变化
    private float m_ftTop = 207.0f;
    /// <summary>
    /// Scales UI heights into the values passed to SetMinTop and SetMaxTop: 207 × 0.0015625 =
    /// 0.3234375.
    /// </summary>
    private float ftUIScale = 0.0015625f;

    private void Start()
    {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(LanguageHelper.eCommon.MissionTip_Title);
    }

    private void Reset()
    {
        int nTalkID = 0;
        MissionHelper.MissionTle tMission = Singleton<MissionHelper>.InStance().FindMissionTle(Singleton<PlayerHelper>.InStance().mPoint);
        // No mission for the player's point leaves the label and the scroll limits unchanged.
        if (tMission == null)
        {
            return;
        }

        // The last start talk ID is kept as nTalkID; the loop below stops before that entry, so
        // its text is never listed.
        if (tMission.mStartTalk.Count>0)
        {
            nTalkID = tMission.mStartTalk[tMission.mStartTalk.Count - 1];
        }

        string strTalkText = string.Empty;
        // Example: talk IDs [10, 11, 12] list the lines for 10 and 11, and nTalkID is 12. A line
        // gets the [FF6D3B] colour only if its ID equals nTalkID. An empty or single-entry list
        // gives an empty text.
        for (int i = 0; i < tMission.mStartTalk.Count - 1; i++)
        {
            // 角色对话
            DialogText data = Singleton<DialogTextHelper>.InStance().FindDialogText(tMission.mStartTalk[i]);
            if (data != null)
            {
                // Each colour tag is closed by [-]; IDs with no dialog entry are skipped entirely.
                strTalkText += "[3D2839]";
                strTalkText += string.Format("{0}：", GameData.GetActorName(data.nSpeaker));
                strTalkText += "[-]";
                strTalkText += "\n";
                if (nTalkID == tMission.mStartTalk[i])
                {
                    strTalkText += "[FF6D3B]";
                }
                else
                {
                    strTalkText += "[3D2839]";
                }

                strTalkText += data.strText;
                strTalkText += "[-]";
                strTalkText += "\n";
            }
        }
        m_Text_Label.GetComponent<UILabel>().text = strTalkText;

        // The minimum top, the destination and a force reset are sent before the maximum, which
        // depends on the new label height.
        float ftMinTop = m_ftTop * ftUIScale;
        SendMessage("SetMinTop", ftMinTop, SendMessageOptions.DontRequireReceiver);
        float ftActualTop = ftMinTop;
        SendMessage("SetDest_Y", ftActualTop, SendMessageOptions.DontRequireReceiver);
        SendMessage("ResetForce", SendMessageOptions.DontRequireReceiver);

        // The height is read after the new text is assigned. Anything past 300 extends the range:
        // a height of 500 gives 200 × 0.0015625 = 0.3125, so the maximum is 0.6359375.
        float ftExtHight = m_Text_Label.GetComponent<UILabel>().height - 300f;
        float ftMaxTop = ftMinTop + ftExtHight * ftUIScale;
        // Text shorter than 300 gives a negative extension, so the maximum is clamped to the
        // minimum and no scroll range remains.
        if (ftMaxTop < ftMinTop)
        {
            ftMaxTop = ftMinTop;
        }
        SendMessage("SetMaxTop", ftMaxTop, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Besides hiding the window, sends Cover_Next to Panel-Cover-Mission-3, the message that
    /// NewbieCover handles to advance its guide step.
    /// </summary>
    private void Close()
    {
        gameObject.SetActive(false);
        //新手阶段引导
        Base.GetInit().GetWindow("Panel-Cover-Mission-3").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }
}
