/*
 * Drives the dress-up screen. Reset sets it up for one mode (free, mission, beauty, display, PK or
 * theme) by choosing the title, the visible sub-panels, the disabled part buttons and an optional
 * mission countdown. m_nState picks one of five panel layouts, which SetState plays on the menu,
 * detail and background-change animators, and ReturnToLastState steps back through them. SetPart
 * gathers the owned attire for a part and hands it to the detail panel. Take_Picture hides the UI
 * for five seconds, and Update restores the layout when that time runs out while also ticking the
 * mission countdown. Child buttons reach it through SendMessage, for example SetState, SetPart and
 * ReturnToLastState.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeClothing : MonoBehaviour
{
    public GameObject m_Button_S_Tip;
    public UILabel m_Label_S_Tip;

    public GameObject m_Detail_UI;
    public GameObject m_MissionName_Label;
    public GameObject m_BG;

    //管理左边的窗口动画
    public GameObject m_Menu_BG;
    public GameObject m_Menu;

    //管理右边的窗口动画
    public GameObject m_Detail_BG;

    //管理换背景窗口动画
    public GameObject m_ChangeBG_Obj;

    //要关闭的东西
    public List<GameObject> m_HideWhileTakePic = new List<GameObject>();

    //切换整个服装子窗口
    public GameObject m_Mission_0;
    public GameObject m_Mission_1;
    public GameObject m_Attire_0;
    public GameObject m_Attire_1;
    public GameObject m_Display_0;
    public GameObject m_Display_1;
    public GameObject m_PK_0;
    public GameObject m_PK_1;
    public GameObject m_Memory_0;
    public GameObject m_Memory_1;

    /// <summary>
    /// The mode set by Reset. It decides the title, the shown panels, the S tip, and whether the
    /// end of photo mode hides the tip button.
    /// </summary>
    EUI_Type m_eType;
    /// <summary>
    /// The current layout, from 0 to 4. SetState, ChageBG, BackingOut, Reset and ReturnToLastState
    /// change it, and the end of photo mode replays it.
    /// </summary>
    int m_nState = 0;
    /// <summary>
    /// Seconds left in photo mode; -1 means idle. While it is positive, SetPart and
    /// ReturnToLastState stop early, after they have advanced their cover windows.
    /// </summary>
    float m_ftTakePicDuration = -1f;

    /// <summary>
    /// The last part passed to SetPart; RefreshCurPartNewItem updates the badge for this part.
    /// </summary>
    AttireTle.EAvtPart m_Part = AttireTle.EAvtPart.HAIRFRONT;
    /// <summary>
    /// Badge labels in part order from HAIRFRONT to BAG. UpdateNewNum acts only when there are
    /// exactly 15 of them.
    /// </summary>
    public List<UILabel> m_PartNewNumList = new List<UILabel>();
    /// <summary>
    /// SetTypeButton handles index 0 on its own, and matches indices 1 and up against the mission's
    /// disable IDs.
    /// </summary>
    public List<GameObject> m_TypeButtonList = new List<GameObject>();

    /// <summary>
    /// The mission countdown in seconds. Reset sets 36000, and mission mode replaces it with a
    /// nonzero time limit.
    /// </summary>
    float m_ftDuration = -1;
    public GameObject m_Button_Tip;
    public GameObject m_CountDown_BG;
    /// <summary>
    /// Set when the mission has a time limit, so that the countdown panel stays shown after photo
    /// mode ends.
    /// </summary>
    bool m_bShowCountDown = false;
    public GameObject m_Label_Time;
    /// <summary>
    /// Together with m_bComplete, this limits the countdown to the time between Play_Start and
    /// completion.
    /// </summary>
    bool m_bStart = false;
    bool m_bComplete = false;

    // Use this for initialization
    void Start()
    {
        Set_S_Tip_Label();
    }

    /// <summary>
    /// Builds a colored label string in which each [RRGGBB] starts a color and [-] ends it. The
    /// result is an "S" in one color, followed by a second word in another color.
    /// </summary>
    void Set_S_Tip_Label()
    {
        string strSTipGotColor = "[FE5068]";
        string strOtherColor = "[A76839]";
        string strEnd = "[-]";
        string strTemp = string.Empty;

        strTemp += strSTipGotColor;
        strTemp += "S";
        strTemp += strEnd;
        strTemp += strOtherColor;
        strTemp += "攻略";
        strTemp += strEnd;

        m_Label_S_Tip.text = strTemp;
    }

    void Update()
    {
        // Photo mode runs only while the timer is positive. The first frame that takes it below
        // zero restores the whole screen once.
        if (m_ftTakePicDuration > 0f)
        {
            m_ftTakePicDuration -= Time.deltaTime;
            if (m_ftTakePicDuration < 0f)
            {
                // Setting it to -1 makes this block run only once and lets SetPart and
                // ReturnToLastState work fully again.
                m_ftTakePicDuration = -1f;

                // Replays the layout that was saved before the picture, because Take_Picture hid
                // the panels without changing m_nState.
                SetState(m_nState);

                for (int i = 0; i < m_HideWhileTakePic.Count; i++)
                {
                    m_HideWhileTakePic[i].SetActive(true);
                }

                Base.GetInit().m_Girl.SendMessage("ToLeft", SendMessageOptions.DontRequireReceiver);

                // Only mission mode keeps the tip button that Reset turned on. The other modes
                // hide it again after the objects above were re-shown.
                if (m_eType != EUI_Type.MissionChange)
                {
                    m_Button_Tip.SetActive(false);
                }

                Set_S_TipButton();

                // The countdown panel comes back only when the mission has a time limit.
                if (!m_bShowCountDown)
                {
                    m_CountDown_BG.SetActive(false);
                }

                // If m_BG carries ChangeClothingReturn, its SetTime restarts the 0.4 s press
                // guard, so a back tap right after photo mode is ignored.
                m_BG.SendMessage("SetTime", SendMessageOptions.DontRequireReceiver);
            }
        }

        // Runs every frame, but returns at once unless Play_Start has been received and the
        // countdown is not complete.
        MissionCountDown();
    }

    void Play_Start()
    {
        m_bStart = true;
    }

    void Play_Complete()
    {
        m_bComplete = true;
    }

    /// <summary>
    /// Subtracts the frame time from m_ftDuration. When it crosses zero, it clamps the value to 0,
    /// marks the countdown complete and opens the transition window toward the mission score with
    /// ID 0. It writes the label with one decimal on each running frame: for example, 12.36 shows
    /// as "12.4".
    /// </summary>
    void MissionCountDown()
    {
        if (!m_bStart)
        {
            return;
        }

        if (m_bComplete)
        {
            return;
        }

        m_ftDuration -= Time.deltaTime;
        if (m_ftDuration < 0)
        {
            m_ftDuration = 0;

            if (!m_bComplete)
            {
                m_bComplete = true;

                TransitionWindow.TransitionInfo ti = new TransitionWindow.TransitionInfo();
                ti.info = TransitionWindow.ETransitionTo.MissionScore;
                ti.nID = (uint)0;

                Base.GetInit().GetWindow("Panel-TransitionWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-TransitionWindow").SendMessage("SetTransition", ti, SendMessageOptions.DontRequireReceiver);
            }
        }

        // This still runs on the frame that reached zero, so the final label reads 0.0. Completion
        // then stops all further updates.
        string strTime = string.Empty;
        strTime += Singleton<LanguageHelper>.InStance().FindLanguage(50402);
        strTime += "\n";
        strTime += string.Format("{0:f1}", m_ftDuration);
        m_Label_Time.GetComponent<UILabel>().text = strTime;
    }

    /// <summary>
    /// Re-enables the collider of every non-null type button. Turning each one off and on again
    /// re-runs its enable logic, so it picks up the collider change.
    /// </summary>
    void ActiveAllTypeButton()
    {
        for (int i = 0; i < m_TypeButtonList.Count; ++i)
        {
            if (null == m_TypeButtonList[i])
            {
                continue;
            }

            m_TypeButtonList[i].GetComponent<BoxCollider>().enabled = true;
            m_TypeButtonList[i].SetActive(false);
            m_TypeButtonList[i].SetActive(true);
        }
    }

    /// <summary>
    /// Marks each positive ID in mDisable in a 16-slot table and writes 0 for the others. Each ID
    /// must be between 0 and 15, and the button list must hold at most 16 entries. Buttons 1 and up
    /// lose their collider when their slot is marked. Button 0 stays clickable while at least one
    /// of slots 8 to 15 is unmarked: for example, mDisable {8, 9, 10, 11, 12, 13, 14, 15} disables
    /// button 0 as well.
    /// </summary>
    void SetTypeButton(MissionHelper.MissionTle missionTle)
    {
        int[] nButtonList = new int[16];
        for (int i = 0; i < missionTle.mDisable.Length; ++i)
        {
            if (missionTle.mDisable[i] > 0)
            {
                nButtonList[missionTle.mDisable[i]] = 1;
            }
            else
            {
                nButtonList[missionTle.mDisable[i]] = 0;
            }
        }

        for (int i = 1; i < m_TypeButtonList.Count; ++i)
        {
            if (null == m_TypeButtonList[i])
            {
                continue;
            }

            if (0 < nButtonList[i])
            {
                m_TypeButtonList[i].GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                m_TypeButtonList[i].GetComponent<BoxCollider>().enabled = true;
            }

            m_TypeButtonList[i].SetActive(false);
            m_TypeButtonList[i].SetActive(true);
        }

        bool bAllDisable = true;
        // The loop stops at the first unmarked slot. Reaching the end means all eight slots are
        // marked.
        for (int i = 8; i < 16; ++i)
        {
            if (0 < nButtonList[i])
            {
                continue;
            }
            else
            {
                bAllDisable = false;
                break;
            }
        }
        if (bAllDisable)
        {
            m_TypeButtonList[0].GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            m_TypeButtonList[0].GetComponent<BoxCollider>().enabled = true;
        }

        m_TypeButtonList[0].SetActive(false);
        m_TypeButtonList[0].SetActive(true);
    }

    /// <summary>
    /// Goes back to layout 0 directly, with the same animations as state 0 in SetState, and then
    /// refreshes all badges.
    /// </summary>
    void BackingOut()
    {
        m_nState = 0;

        m_Menu_BG.GetComponent<Animator>().Play("show");
        m_Menu.GetComponent<Animator>().Play("down");
        m_Detail_BG.GetComponent<Animator>().Play("hide");
        m_ChangeBG_Obj.GetComponent<Animator>().Play("hide");

        RefreshAllPartNewItem();
    }

    /// <summary>
    /// Starts a session in mode eType. It first clears the tips, the countdown and its flags, and
    /// hides all ten sub-panels. Each branch then sets the title and shows only that mode's panels.
    /// m_eType is stored first because Set_S_TipButton, Update and Close read it later.
    /// </summary>
    void Reset(EUI_Type eType)
    {
        m_eType = eType;
        RefreshAllPartNewItem();

        m_nState = 0;
        m_Menu_BG.GetComponent<Animator>().Play("show");
        m_Menu.GetComponent<Animator>().Play("down");
        m_Detail_BG.GetComponent<Animator>().Play("hide");
        m_ChangeBG_Obj.GetComponent<Animator>().Play("hide");

        m_Button_Tip.SetActive(false);
        
        m_Button_S_Tip.SetActive(false);

        ActiveAllTypeButton();
        m_CountDown_BG.SetActive(false);

        m_bShowCountDown = false;
        // The default duration, replaced only when a mission row has a nonzero mTimeLimit. Its
        // panel stays hidden otherwise.
        m_ftDuration = 36000;
        m_bStart = false;
        m_bComplete = false;

        m_Mission_0.SetActive(false);
        m_Mission_1.SetActive(false);
        m_Attire_0.SetActive(false);
        m_Attire_1.SetActive(false);
        m_Display_0.SetActive(false);
        m_Display_1.SetActive(false);
        m_PK_0.SetActive(false);
        m_PK_1.SetActive(false);
        m_Memory_0.SetActive(false);
        m_Memory_1.SetActive(false);

        if (EUI_Type.FreeChange == m_eType)
        {
            m_MissionName_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50403);
        }
        else if (EUI_Type.MissionChange == m_eType)
        {
            #region 任务替换
            // Reports the level start to StatAgent, keyed by the player's current mission point as
            // text.
            StatAgent.startLevel(Singleton<PlayerHelper>.InStance().mPoint.ToString());

            MissionHelper.MissionTle mt = Singleton<MissionHelper>.InStance().FindMissionTle(Singleton<PlayerHelper>.InStance().mPoint);
            // When no mission row exists for the point, the title, buttons and timer keep their
            // reset values, but the mission and memory panels still open.
            if (null != mt)
            {
                m_MissionName_Label.GetComponent<UILabel>().text = string.Format("{0}", mt.mName);

                SetTypeButton(mt);

                // A limit of 0 means no countdown. Otherwise, the label is filled now so that the
                // correct starting time shows before Play_Start begins ticking.
                if (0 != mt.mTimeLimit)
                {
                    m_ftDuration = mt.mTimeLimit;
                    m_CountDown_BG.SetActive(true);
                    m_bShowCountDown = true;

                    string strTime = string.Empty;
                    strTime += Singleton<LanguageHelper>.InStance().FindLanguage(50402);
                    strTime += "\n";
                    strTime += string.Format("{0:f1}", m_ftDuration);
                    m_Label_Time.GetComponent<UILabel>().text = strTime;
                }
            }

            m_Mission_0.SetActive(true);
            m_Mission_1.SetActive(true);
            m_Memory_0.SetActive(true);
            m_Memory_1.SetActive(true);

            m_Button_Tip.SetActive(true);

            // Decides the S tip for this mission from the player's recorded score.
            Set_S_TipButton();
            #endregion
        }
        else if (EUI_Type.Beauty == m_eType)
        {
            m_MissionName_Label.GetComponent<UILabel>().text = GameData.m_strAttireBeautyTheme;
            m_Attire_0.SetActive(true);
            m_Attire_1.SetActive(true);
        }
        else if (EUI_Type.Display == m_eType)
        {
            m_MissionName_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50404);
            m_Display_0.SetActive(true);
            m_Display_1.SetActive(true);
        }
        else if (EUI_Type.PK == m_eType)
        {
            m_MissionName_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50405);
            m_PK_0.SetActive(true);
            m_PK_1.SetActive(true);
        }
        else if (EUI_Type.Theme == m_eType)
        {
            // Theme mode opens no sub-panel. The title comes from the competition theme for Base's
            // current theme ID, and stays unchanged when none is found.
            CompetitionThemeDetail compe = Singleton<CompetitionThemeTleHelper>.InStance().FindCompetTheme((uint)Base.GetInit().GetOneTheme());
            if (null != compe)
            {
                m_MissionName_Label.GetComponent<UILabel>().text = compe.mThemeName;
            }
        }

        // Sent last, so that children refresh their newbie guidance for the mode that was just
        // set.
        this.BroadcastMessage("RefreshNewbie", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Only mission mode can show the S tip. It shows when the mission has no status yet, or when
    /// the rating from its score is below 5. A rating of 5 or more hides it, and every other mode
    /// hides it.
    /// </summary>
    void Set_S_TipButton()
    {
        if (m_eType == EUI_Type.MissionChange)
        {
            MissionStatus ms = Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(Singleton<PlayerHelper>.InStance().mPoint);
            if (null == ms)
            {
                m_Button_S_Tip.SetActive(true);
            }
            else
            {
                EMissionEvaLV eMissionEvaLV = Common.MissionEvaLvByScore(ms.score);
                if (5 <= (int)eMissionEvaLV)
                {
                    m_Button_S_Tip.SetActive(false);
                }
                else
                {
                    m_Button_S_Tip.SetActive(true);
                }
            }
        }
        else
        {
            m_Button_S_Tip.SetActive(false);
        }
    }

    /// <summary>
    /// Advances three cover windows first, even during photo mode. Unless photo mode is running, it
    /// then collects the templates of attire of this part that the player owns (count above 0),
    /// skipping IDs without a template, and sends them to the detail panel.
    /// </summary>
    void SetPart(AttireTle.EAvtPart part)
    {
        m_Part = part;

        Base.GetInit().GetWindow("Panel-Cover-ChangeAttire").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-Mission-2").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-Press").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);

        if (m_ftTakePicDuration > 0f)
        {
            return;
        }

        List<AttireTle> atList = new List<AttireTle>();

        // Every listed mode builds the same list. Any other type sends an empty list.
        switch (m_eType)
        {
            case EUI_Type.FreeChange:
            case EUI_Type.MissionChange:
            case EUI_Type.Beauty:
            case EUI_Type.Display:
            case EUI_Type.PK:
            case EUI_Type.Theme:
                #region
                AttireInst[] rs = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(part);
                if (null != rs)
                {
                    for (int i = 0; i < rs.Length; i++)
                    {
                        if (0 < rs[i].nNum)
                        {
                            AttireTle at = Singleton<AttireTleHelper>.InStance().FindAttireTle(rs[i].nID);
                            if (null != at)
                            {
                                atList.Add(at);
                            }
                        }
                    }
                }
                #endregion
                break;
            default:
                break;
        }

        m_Detail_BG.SendMessage("SetClothingData", atList, SendMessageOptions.DontRequireReceiver);
        // The message also goes to m_BG, as at the end of photo mode.
        m_BG.SendMessage("SetTime", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Shows a part's badge with its count of new items, or hides the badge when the count is 0.
    /// For example, 3 new dresses show "3" on badge 1. A part not listed in the switch changes no
    /// badge.
    /// </summary>
    void UpdateNewNum(AttireTle.EAvtPart part)
    {
        // Badge indices 0 to 14 are tied to parts in the switch below, so a list of any other size
        // skips the update.
        if (m_PartNewNumList.Count != 15)
        {
            return;
        }

        int nNewItemNum = GetNewItemNum(part);

        #region
        switch (part)
        {
            case AttireTle.EAvtPart.HAIRFRONT:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[0].gameObject.SetActive(true);
                    m_PartNewNumList[0].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[0].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.DRESS:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[1].gameObject.SetActive(true);
                    m_PartNewNumList[1].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[1].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.OVERCOAT:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[2].gameObject.SetActive(true);
                    m_PartNewNumList[2].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[2].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.CLOTH:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[3].gameObject.SetActive(true);
                    m_PartNewNumList[3].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[3].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.PANTS:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[4].gameObject.SetActive(true);
                    m_PartNewNumList[4].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[4].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.SOCKS:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[5].gameObject.SetActive(true);
                    m_PartNewNumList[5].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[5].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.SHOOES:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[6].gameObject.SetActive(true);
                    m_PartNewNumList[6].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[6].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.HEADDRESS:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[7].gameObject.SetActive(true);
                    m_PartNewNumList[7].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[7].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.EARRINGS:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[8].gameObject.SetActive(true);
                    m_PartNewNumList[8].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[8].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.NECKLACE:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[9].gameObject.SetActive(true);
                    m_PartNewNumList[9].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[9].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.BRACELET:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[10].gameObject.SetActive(true);
                    m_PartNewNumList[10].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[10].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.WAISTDEC:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[11].gameObject.SetActive(true);
                    m_PartNewNumList[11].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[11].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.ANKLET:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[12].gameObject.SetActive(true);
                    m_PartNewNumList[12].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[12].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.SPECIAL:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[13].gameObject.SetActive(true);
                    m_PartNewNumList[13].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[13].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.BAG:
                if (0 < nNewItemNum)
                {
                    m_PartNewNumList[14].gameObject.SetActive(true);
                    m_PartNewNumList[14].text = nNewItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[14].gameObject.SetActive(false);
                }
                break;
        } 
        #endregion
    }

    /// <summary>
    /// Counts the items of a part whose new flag and active flag are both 1; the owned count is not
    /// checked. It needs the depot to return an array for the part.
    /// </summary>
    int GetNewItemNum(AttireTle.EAvtPart part)
    {
        int num = 0;
        AttireInst[] rs = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(part);
        for (int i = 0; i < rs.Length; ++i)
        {
            if (1 == rs[i].nNewFlag && 1 == rs[i].nActiveFlag)
            {
                num += 1;
            }
        }
        return num;
    }

    void RefreshCurPartNewItem()
    {
        UpdateNewNum(m_Part);
    }

    /// <summary>
    /// Updates each part's badge with one call per part.
    /// </summary>
    void RefreshAllPartNewItem()
    {
        UpdateNewNum(AttireTle.EAvtPart.HAIRFRONT);
        UpdateNewNum(AttireTle.EAvtPart.DRESS);
        UpdateNewNum(AttireTle.EAvtPart.OVERCOAT);
        UpdateNewNum(AttireTle.EAvtPart.CLOTH);
        UpdateNewNum(AttireTle.EAvtPart.PANTS);
        UpdateNewNum(AttireTle.EAvtPart.SOCKS);
        UpdateNewNum(AttireTle.EAvtPart.SHOOES);
        UpdateNewNum(AttireTle.EAvtPart.HEADDRESS);
        UpdateNewNum(AttireTle.EAvtPart.HEADDRESS);
        UpdateNewNum(AttireTle.EAvtPart.EARRINGS);
        UpdateNewNum(AttireTle.EAvtPart.NECKLACE);
        UpdateNewNum(AttireTle.EAvtPart.BRACELET);
        UpdateNewNum(AttireTle.EAvtPart.WAISTDEC);
        UpdateNewNum(AttireTle.EAvtPart.ANKLET);
        UpdateNewNum(AttireTle.EAvtPart.SPECIAL);
        UpdateNewNum(AttireTle.EAvtPart.BAG);
    }

    /// <summary>
    /// Stores the layout and refreshes the badges, then plays the animators. State 0 shows the menu
    /// lowered. State 1 swaps the menu for the detail panel. State 2 shows the menu raised. State 3
    /// keeps the menu raised with the detail panel shown. State 4 shows only the background
    /// changer. Any other value stores the state but plays nothing.
    /// </summary>
    void SetState(int nState)
    {
        m_nState = nState;
        RefreshAllPartNewItem();

        switch (m_nState)
        {
            case 0:
                m_Menu_BG.GetComponent<Animator>().Play("show");
                m_Menu.GetComponent<Animator>().Play("down");
                m_Detail_BG.GetComponent<Animator>().Play("hide");
                m_ChangeBG_Obj.GetComponent<Animator>().Play("hide");
                break;
            case 1:
                m_Menu_BG.GetComponent<Animator>().Play("hide");
                m_Menu.GetComponent<Animator>().Play("down");
                m_Detail_BG.GetComponent<Animator>().Play("show");
                m_ChangeBG_Obj.GetComponent<Animator>().Play("hide");
                break;
            case 2:
                m_Menu_BG.GetComponent<Animator>().Play("show");
                m_Menu.GetComponent<Animator>().Play("up");
                m_Detail_BG.GetComponent<Animator>().Play("hide");
                m_ChangeBG_Obj.GetComponent<Animator>().Play("hide");
                break;
            case 3:
                m_Menu_BG.GetComponent<Animator>().Play("hide");
                m_Menu.GetComponent<Animator>().Play("up");
                m_Detail_BG.GetComponent<Animator>().Play("show");
                m_ChangeBG_Obj.GetComponent<Animator>().Play("hide");
                break;
            case 4:
                m_Menu_BG.GetComponent<Animator>().Play("hide");
                m_Menu.GetComponent<Animator>().Play("down");
                m_Detail_BG.GetComponent<Animator>().Play("hide");
                m_ChangeBG_Obj.GetComponent<Animator>().Play("show");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Frees downloaded textures and clothing bundles and advances two cover windows before the
    /// photo check, so these steps run on every call. The step back goes from 3 to 2, and from 1, 2
    /// or 4 to 0. State 0, or an unknown state, stays put and plays nothing.
    /// </summary>
    public void ReturnToLastState()
    {
        DownloadManager.GetInit().ClearAllTexture();
        ClothingResManager.GetInit().ClearAllAssetBundle(false);

        Base.GetInit().GetWindow("Panel-Cover-ChangeAttire").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-Mission-2").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);

        if (m_ftTakePicDuration > 0)
        {
            return;
        }

        if (3 == m_nState)
        {
            m_nState = 2;
        }
        else if (2 == m_nState)
        {
            m_nState = 0;
        }
        else if (1 == m_nState)
        {
            m_nState = 0;
        }
        else if (4 == m_nState)
        {
            m_nState = 0;
        }
        else
        {
            return;
        }

        SetState(m_nState);
    }

    /// <summary>
    /// Starts five seconds of photo mode: it hides the listed objects, sends the girl to the center
    /// and hides the side panels. m_Menu's animator and m_nState are left alone, so Update can
    /// restore the layout.
    /// </summary>
    void Take_Picture()
    {
        m_ftTakePicDuration = 5f;

        for (int i = 0; i < m_HideWhileTakePic.Count; i++)
        {
            m_HideWhileTakePic[i].SetActive(false);
        }

        Base.GetInit().m_Girl.SendMessage("ToCenter", SendMessageOptions.DontRequireReceiver);

        m_Menu_BG.GetComponent<Animator>().Play("hide");
        m_Detail_BG.GetComponent<Animator>().Play("hide");
        m_ChangeBG_Obj.GetComponent<Animator>().Play("hide");
    }

    /// <summary>
    /// Opens the exit window and passes the current mode, so that it can react per mode.
    /// </summary>
    void Close()
    {
        Base.GetInit().GetWindow("Panel-ChangeExit").SetActive(true);
        Base.GetInit().GetWindow("Panel-ChangeExit").SendMessage("Reset", m_eType, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Forwards the pressed ID to the detail panel.
    /// </summary>
    void PressOne(int nID)
    {
        m_Detail_BG.SendMessage("PressOne", nID, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Hides the girl and this screen, then opens the depot window with source 3 and part AVTMAX.
    /// When the mission-3 cover is active, it presets the depot to item type 0 and DRESS before
    /// Reset reaches the depot. It then advances that cover.
    /// </summary>
    void ChangeToDepot()
    {
        Base.GetInit().m_Girl.SetActive(false);
        Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);

        // This check comes before the Cover_Next below, so it sees the cover's state before it
        // advances.
        if (Base.GetInit().GetWindow("Panel-Cover-Mission-3").activeSelf)
        {
            Base.GetInit().GetWindow("Panel-DepotWindow").GetComponent<DepotWindow>().m_nItemType = 0;
            Base.GetInit().GetWindow("Panel-DepotWindow").GetComponent<DepotWindow>().m_ePart = AttireTle.EAvtPart.DRESS;
        }

        Base.GetInit().GetWindow("Panel-DepotWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("SetSource", 3, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("Reset", AttireTle.EAvtPart.AVTMAX, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-Mission-3").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }

    void MemoryWindow_Open()
    {
        Base.GetInit().GetWindow("Panel-MemoryWindow").SetActive(true);
    }

    /// <summary>
    /// Switches to layout 4 and then asks the background changer to load its data.
    /// </summary>
    void ChageBG()
    {
        m_nState = 4;

        SetState(m_nState);

        m_ChangeBG_Obj.SendMessage("SetData", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Opens the fail tip window and resets it.
    /// </summary>
    void Open_FailTipWindow()
    {
        Base.GetInit().GetWindow("Panel-FailTipWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-FailTipWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }
}
