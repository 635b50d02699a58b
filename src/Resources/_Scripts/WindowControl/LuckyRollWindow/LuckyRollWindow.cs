/*
 * Drives the lucky-roll window. On enable it hides the roll controls and either requests init data
 * through LuckyRoulHelper or reuses the cached data; it then fills the two emitters with eligible
 * attire ids and shows prices and free draws. A one-second repeating call renders the discount
 * countdowns. Single and ten draws check the player's gems against the helper's current prices;
 * they open the pay tip window when short and otherwise ask the helper for a draw and show what
 * the response grants. Close waits behind a loading screen before swapping back to the world map
 * window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class LuckyRollWindow : MonoBehaviour
{
    public UILabel m_Label_ServerText;

    public GameObject m_Label_Title;
    public GameObject m_Button_Roll_1;
    public GameObject m_Button_Roll_10;

    public GameObject m_Label_Price_Now_1;
    public GameObject m_Label_Price_Now_10;
    public GameObject m_Label_Price_Origin_1;
    public GameObject m_Label_Price_Origin_10;

    public UILabel m_Label_AgioTime_1;
    public UILabel m_Label_AgioTime_10;

    public UILabel m_Label_FreeNum;
    public GameObject m_Label_Free;

    public GameObject m_Emitter_0;
    public GameObject m_Emitter_1;


	// Use this for initialization
	void Start ()
    {
        m_Label_Title.GetComponent<UILabel>().text = "幸运抽抽乐";
        m_Label_Free.GetComponent<UILabel>().text = "免费抽取";
	}
	
	// Update is called once per frame
	void Update ()
    {

	}

    void OnEnable()
    {
        // Emitters, buttons and labels start hidden and are only revealed by SetEmitter and
        // RefreshUI.
        m_Emitter_0.SetActive(false);
        m_Emitter_1.SetActive(false);

        m_Label_FreeNum.text = string.Empty;
        m_Label_Free.SetActive(false);
        m_Button_Roll_1.SetActive(false);
        m_Button_Roll_10.SetActive(false);

        m_Label_ServerText.text = string.Empty;

        // An empty mClothPrizeDetailShow sends an init request, and the controls stay hidden until
        // its reply.
        if (Singleton<LuckyRoulHelper>.InStance().mClothPrizeDetailShow.Count == 0)
        {
            Singleton<LuckyRoulHelper>.InStance().OnAskLuckyRoulInit(delegate(JObject resp)
                {
                    int nResult = (int)resp["result"];
                    // Only result 2 fills the emitters and reveals the controls. Any other result
                    // leaves the buttons hidden and shows no notice.
                    if (nResult == 2)
                    {
                        SetEmitter();
                        m_Label_ServerText.text = Singleton<LuckyRoulHelper>.InStance().mWelcomeWorld;
                        RefreshUI();
                    }
                    else
                    {
                        
                    }
                });
        }
        else
        {
            // When a discount value is not 100 and its end time has passed, the cache is cleared
            // and OnEnable re-runs. With the list now empty, the re-run takes the request branch,
            // so the recursion ends after one level. The return keeps this outer call from
            // registering the countdown a second time, since the inner call already did.
            if (Singleton<LuckyRoulHelper>.InStance().mAgio_1 != 100)
            {
               if ( DateTime.Compare(Singleton<LuckyRoulHelper>.InStance().mAgioEnd_1,DateTime.Now) <= 0 )
               {
                   Singleton<LuckyRoulHelper>.InStance().mClothPrizeDetailShow.Clear();
                   OnEnable();

                   return;
               }
            }

            if (Singleton<LuckyRoulHelper>.InStance().mAgio_10 != 100)
            {
                if (DateTime.Compare(Singleton<LuckyRoulHelper>.InStance().mAgioEnd_10, DateTime.Now) <= 0)
                {
                    Singleton<LuckyRoulHelper>.InStance().mClothPrizeDetailShow.Clear();
                    OnEnable();

                    return;
                }
            }

            SetEmitter();
            m_Label_ServerText.text = Singleton<LuckyRoulHelper>.InStance().mWelcomeWorld;
            RefreshUI();
        }

        // Starts at once and repeats every second, even while an init request is still pending;
        // OnDisable cancels it.
        InvokeRepeating("ShowAgioCountDown", 0.0f, 1.0f);
    }

    void OnDisable()
    {
        CancelInvoke("ShowAgioCountDown");
    }

    private void RefreshUI()
    {
        // All price labels and the free label are hidden first, so each refresh starts from a
        // known state before the branches below re-enable some of them.
        m_Label_Price_Now_1.SetActive(false);
        m_Label_Price_Now_10.SetActive(false);

        m_Label_Price_Origin_1.SetActive(false);
        m_Label_Price_Origin_10.SetActive(false);

        m_Label_Free.SetActive(false);

        m_Button_Roll_1.SetActive(true);
        m_Button_Roll_10.SetActive(true);

        m_Label_FreeNum.text = "免费次数：";
        m_Label_FreeNum.text += string.Format("{0}", Singleton<LuckyRoulHelper>.InStance().mFreeTime);

        m_Label_Price_Origin_1.GetComponent<UILabel>().text = "原价:";
        m_Label_Price_Origin_1.GetComponent<UILabel>().text += Singleton<LuckyRoulHelper>.InStance().mPriceOrigin_1.ToString();

        m_Label_Price_Origin_10.GetComponent<UILabel>().text = "原价:";
        m_Label_Price_Origin_10.GetComponent<UILabel>().text += Singleton<LuckyRoulHelper>.InStance().mPriceOrigin_10.ToString();

        m_Label_Price_Now_1.GetComponent<UILabel>().text = Singleton<LuckyRoulHelper>.InStance().mPriceNow_1.ToString();
        m_Label_Price_Now_10.GetComponent<UILabel>().text = Singleton<LuckyRoulHelper>.InStance().mPriceNow_10.ToString();

        // Free draws replace the single-draw price. Otherwise the current price shows, plus the
        // original price when mAgio_1 is not 100. The ten-draw prices ignore free draws.
        if (Singleton<LuckyRoulHelper>.InStance().mFreeTime > 0)
        {
            m_Label_Free.SetActive(true);
        }
        else
        {
            m_Label_Price_Now_1.SetActive(true);

            if (Singleton<LuckyRoulHelper>.InStance().mAgio_1 == 100)
            { }
            else
            {
                m_Label_Price_Origin_1.SetActive(true);
            }
        }

        m_Label_Price_Now_10.SetActive(true);

        if (Singleton<LuckyRoulHelper>.InStance().mAgio_10 == 100)
        { }
        else
        {
            m_Label_Price_Origin_10.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds both countdown labels each second from the helper's discount end times. A label
    /// stays empty when its discount value is 100. This only displays time; the cache is cleared on
    /// expiry only when OnEnable runs again.
    /// </summary>
    void ShowAgioCountDown()
    {
        m_Label_AgioTime_1.text = string.Empty;
        m_Label_AgioTime_10.text = string.Empty;

        // NGUI colour tags: a [RRGGBB] tag sets the colour and [-] ends it, so the number gets the
        // special colour and the text around it the normal one.
        string Lable_Color = "[815142]";
        string Lable_Color_Special = "[6C0808]";
        string End_Color = "[-]";

        if (Singleton<LuckyRoulHelper>.InStance().mAgio_1 == 100)
        { }
        else
        {
            // Whole seconds left, clamped to 0 once the end time has passed.
            int sec = (int)Singleton<LuckyRoulHelper>.InStance().mAgioEnd_1.Subtract(DateTime.Now).TotalSeconds;
            if (sec < 0)
            {
                sec = 0;
            }

            string str = string.Empty;
            str += Lable_Color;
            str += "打折剩余时间：";
            str += End_Color;

            // Picks one unit by integer division: 90000 s shows 1 day, 7200 s shows 2 hours, 3600
            // s is not above 3600 and shows 60 minutes, and anything under 60 s shows 0 minutes.
            if (sec > 86400)
            {
                str += Lable_Color_Special;
                str += (sec / 86400).ToString();
                str += End_Color;
                str += Lable_Color;
                str += "天";
                str += End_Color;
            }
            else if (sec > 3600)
            {
                str += Lable_Color_Special;
                str += (sec / 3600).ToString();
                str += End_Color;
                str += Lable_Color;
                str += "小时";
                str += End_Color;
            }
            else
            {
                str += Lable_Color_Special;
                str += (sec / 60).ToString();
                str += End_Color;
                str += Lable_Color;
                str += "分钟";
                str += End_Color;
            }

            m_Label_AgioTime_1.text = str;
        }

        if (Singleton<LuckyRoulHelper>.InStance().mAgio_10 == 100)
        { }
        else
        {
            // Same computation and unit choice as the single-draw label above.
            int sec = (int)Singleton<LuckyRoulHelper>.InStance().mAgioEnd_10.Subtract(DateTime.Now).TotalSeconds;
            if (sec < 0)
            {
                sec = 0;
            }

            string str = string.Empty;
            str += Lable_Color;
            str += "打折剩余时间：";
            str += End_Color;

            if (sec > 86400)
            {
                str += Lable_Color_Special;
                str += (sec / 86400).ToString();
                str += End_Color;
                str += Lable_Color;
                str += "天";
                str += End_Color;
            }
            else if (sec > 3600)
            {
                str += Lable_Color_Special;
                str += (sec / 3600).ToString();
                str += End_Color;
                str += Lable_Color;
                str += "小时";
                str += End_Color;
            }
            else
            {
                str += Lable_Color_Special;
                str += (sec / 60).ToString();
                str += End_Color;
                str += Lable_Color;
                str += "分钟";
                str += End_Color;
            }

            m_Label_AgioTime_10.text = str;
        }
    }

    /// <summary>
    /// Builds one ItemDesc list per emitter from mNomiCloth[0] and mNomiCloth[1]. An id is kept
    /// only if the attire table has it and its mission maps to a point id between 1 and the
    /// player's nMaxActivePoint. Skipped ids leave no gaps in the lists.
    /// </summary>
    void SetEmitter()
    {
        List<int> nomi_0 = Singleton<LuckyRoulHelper>.InStance().mNomiCloth[0];
        List<int> nomi_1 = Singleton<LuckyRoulHelper>.InStance().mNomiCloth[1];

        List<ItemDesc> Nomi_0 = new List<ItemDesc>();
        List<ItemDesc> Nomi_1 = new List<ItemDesc>();

        for (int i = 0; i < nomi_0.Count; i ++)
        {
            AttireTle tTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(nomi_0[i]);

            if(null != tTle)
            {
                ItemDesc tDesc = new ItemDesc();
                tDesc.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                tDesc.FillParam(nomi_0[i], 1);

                int missionPointId = GameData.MissionID_To_MissionPointID(tTle.nMissionAcitve);
                // A point id of 0 or below, or above nMaxActivePoint, drops the item.
                if (missionPointId > 0 && missionPointId <= Singleton<PlayerHelper>.InStance().nMaxActivePoint)
                {
                    Nomi_0.Add(tDesc);
                }
                else
                { }
            }
        }

        // Activating before SetData works because the emitter's OnEnable only schedules its first
        // spawn 0.2 s later, so the list is in place by then.
        m_Emitter_0.SetActive(true);
        m_Emitter_0.GetComponent<Element_Emitter>().SetData(Nomi_0);

        for (int i = 0; i < nomi_1.Count; i++)
        {
            AttireTle tTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(nomi_1[i]);

            if (null != tTle)
            {
                ItemDesc tDesc = new ItemDesc();
                tDesc.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                tDesc.FillParam(nomi_1[i], 1);

                int missionPointId = GameData.MissionID_To_MissionPointID(tTle.nMissionAcitve);
                if (missionPointId > 0 && missionPointId <= Singleton<PlayerHelper>.InStance().nMaxActivePoint)
                {
                    Nomi_1.Add(tDesc);
                }
                else
                { }
            }
        }

        m_Emitter_1.SetActive(true);
        m_Emitter_1.GetComponent<Element_Emitter>().SetData(Nomi_1);
    }

    void Close()
    {
        // The loading screen covers the 1.45 s delay before ToWorldMap swaps windows.
        SmallLoading.GetInit().Open(5.0f, true);
        Invoke("ToWorldMap", 1.45f);
    }

    void ToWorldMap()
    {
        // Hides and deletes this window and the preview, then shows the world map.
        // DontRequireReceiver keeps the Reset and ChangeLevel messages from raising an error when
        // no handler exists.
        Base.GetInit().GetWindow("Panel-LuckyRollWindow").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-LuckyRollWindow");
        Base.GetInit().DeleteWindow("Panel-LuckyRoll_Preview");

        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }

    void Roll_1()
    {
        // The cover panel is told to advance before any check, so this happens even when the draw
        // is refused for lack of gems.
        Base.GetInit().GetWindow("Panel-Cover-To_LuckyRoll").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);

        // A free draw skips the gem check entirely; only paid draws compare gems with mPriceNow_1.
        if (Singleton<LuckyRoulHelper>.InStance().mFreeTime > 0)
        {
            Exec_Roll_1();
        }
        else
        {
            if (Singleton<PlayerHelper>.InStance().GetGem() < Singleton<LuckyRoulHelper>.InStance().mPriceNow_1)
            {
                Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Exec_Roll_1();
            }
        }
    }

    void Exec_Roll_1()
    {
        // On result 2 the granted item is shown and RefreshUI re-reads free draws and prices from
        // the helper. Other results go to ShowNotice with the result code.
        Singleton<LuckyRoulHelper>.InStance().OnAskLuckyRoulDraw(delegate(JObject resp)
        {
            int nResult = (int)resp["result"];
            if (nResult == 2)
            {
                GameData.ShowItemGet(new ItemDesc() { type = (int)resp["item"]["type"], param = (int)resp["item"]["param"] });
                RefreshUI();
            }
            else
            {
                GameData.ShowNotice(nResult);
            }
        });
    }

    void Roll_10()
    {
        // The ten-draw has no free path; it always needs gems at least equal to mPriceNow_10.
        if (Singleton<PlayerHelper>.InStance().GetGem() < Singleton<LuckyRoulHelper>.InStance().mPriceNow_10)
        {
            Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Singleton<LuckyRoulHelper>.InStance().OnAskLuckyRoulDrawTen(delegate(JObject resp)
                {
                    int nResult = (int)resp["result"];
                    if (nResult == 2)
                    {
                        // The items token is turned back into text and parsed as a JArray, so it
                        // may be either a JSON array or a string holding one. Each entry's type
                        // and param become a shown item.
                        JArray items = JArray.Parse(resp["items"].ToString());
                        for (int i = 0; i < items.Count; i++)
                        {
                            GameData.ShowItemGet(new ItemDesc() { type = (int)items[i]["type"], param = (int)items[i]["param"] });
                        }
                    }
                    else
                    {
                        GameData.ShowNotice(nResult);
                    }
                });
            }
    }

    void Open_DetailWindow()
    {
        // Only activates the preview panel; ToWorldMap deletes it again on close.
        Base.GetInit().GetWindow("Panel-LuckyRoll_Preview").SetActive(true);
    }
}
