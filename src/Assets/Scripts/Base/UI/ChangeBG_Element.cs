/*
 * Shows one room background entry and handles choosing it. SetData fills in a price for unowned
 * entries or the remaining time for owned ones. While the entry is enabled, the in-use marker is
 * rechecked every second against the helper's current background. Choosing an entry previews it on
 * m_Girl at once. An owned entry is switched through the server. An unowned one opens a two-button
 * prompt: Confirm checks the balance and buys, while Cancel and failed purchases restore the
 * current background.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class ChangeBG_Element : MonoBehaviour
{
    public GameObject m_Index_Label;
    public GameObject m_Icon_Obj;
    public GameObject m_Label_Name;
    public GameObject m_Label_Price;
    public GameObject m_Icon_Money;
    public GameObject m_Icon_Gem;
    public GameObject m_Lock_Obj;
    public GameObject m_Using_Obj;
    public GameObject m_Label_HasGet;
    /// <summary>
    /// Default entry until SetData runs, so polls before then compare against its nID.
    /// </summary>
    private ClothRoomBG m_Data = new ClothRoomBG();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable() {
        // The first check runs immediately and then once per second; OnDisable stops it, so
        // polling only happens while the entry is active.
        InvokeRepeating("ShowUsingFlag", 0, 1.0f);
    }

    void OnDisable() {
        CancelInvoke("ShowUsingFlag");
    }

    void ShowUsingFlag() {
        if (ClothRoomBGHelper.InStance().mDefaultBg == m_Data.nID) {
            m_Using_Obj.SetActive(true);
        }
        else {
            m_Using_Obj.SetActive(false);
        }
    }

    void SetData(ClothRoomBG data) {
        m_Data = data;
        m_Label_Name.GetComponent<UILabel>().text = m_Data.strName;
        m_Icon_Obj.GetComponent<UISprite>().spriteName = string.Format("attire-bg-{0}", m_Data.res);
        m_Icon_Money.SetActive(false);
        m_Icon_Gem.SetActive(false);
        m_Label_Price.GetComponent<UILabel>().text = string.Empty;
        m_Label_HasGet.GetComponent<UILabel>().text = string.Empty;
        m_Lock_Obj.SetActive(false);
        // Fields are cleared first so a reused entry keeps no old price, lock or currency icon.
        // nHas values other than 0 and 1 leave them cleared.
        if (m_Data.nHas == 0) {
            m_Lock_Obj.SetActive(true);
            // Types 1 and 2 turn on m_Icon_Money or m_Icon_Gem; any other type shows neither.
            if (m_Data.type == 1) {
                m_Icon_Money.SetActive(true);
            }
            else if (m_Data.type == 2) {
                m_Icon_Gem.SetActive(true);
            }
            string msg = string.Empty;
            msg += string.Format("{0}", m_Data.num);
            // More than 5000 days shows the permanent text after the price. Otherwise, for num 200
            // and days 7, the label reads 200(7天).
            if (m_Data.days > 5000) {
                msg += "永久";
            }
            else {
                msg += "(";
                msg += string.Format("{0}", m_Data.days);
                msg += "天";
                msg += ")";
            }
            m_Label_Price.GetComponent<UILabel>().text = msg;
        }
        else if (m_Data.nHas == 1) {
            // 5000 days is 432000000 seconds, which fits in an int.
            const int SEC_5000_DAYS = 86400 * 5000;
            const int SEC_DAY = 60 * 60 * 24;
            const int SEC_HOUR = 60 * 60;
            const int SEC_MINUTE = 60;

            string msg = string.Empty;
            msg += "剩余";
            // The largest unit strictly exceeded is used, with integer division: 90000 seconds
            // shows 1 day, while exactly 3600 seconds is not above an hour and shows 60 minutes.
            if (m_Data.ts > SEC_DAY) {
                msg += string.Format("{0}", m_Data.ts / SEC_DAY);
                msg += "天";
            }
            else if (m_Data.ts > SEC_HOUR) {
                msg += string.Format("{0}", m_Data.ts / SEC_HOUR);
                msg += "小时";
            }
            else if (m_Data.ts > SEC_MINUTE) {
                msg += string.Format("{0}", m_Data.ts / SEC_MINUTE);
                msg += "分钟";
            }
            else {
                msg += string.Format("{0}", m_Data.ts / 1);
                msg += "秒";
            }

            // Checked last so that it replaces the whole text, prefix included.
            if (m_Data.ts > SEC_5000_DAYS) {
                msg = "永久";
            }

            m_Label_HasGet.GetComponent<UILabel>().text = msg;
        }
    }

    void SelectOne() {
        // Choosing the background already in use does nothing, not even a preview.
        if (ClothRoomBGHelper.InStance().mDefaultBg == m_Data.nID) {
            return;
        }

        // The preview is applied before the request or the prompt. Cancel and the failed purchase
        // paths restore it by sending GameData.GetCurRoomBGResID.
        Base.GetInit().m_Girl.SendMessage("Change_BG", m_Data.res, SendMessageOptions.DontRequireReceiver);

        if (m_Data.nHas == 1) {
            // For an owned entry, a reply of 2 needs no further action here; other results only
            // show a notice.
            ClothRoomBGHelper.InStance().OnAskModifyClothRoomBG(m_Data.nID, delegate(JObject resp) {
                int result = int.Parse(resp["result"].ToString());
                if (result == 2) {
                }
                else {
                    GameData.ShowNotice(result);
                }
                });
        }
        else {
            string warning = string.Empty;
            if (m_Data.type == 1) {//对应数值表中处房间（界面）背景表中的类型  1金币2钻石
                warning += Singleton<LanguageHelper>.InStance().FindLanguage(50047);
                warning += string.Format("{0}", m_Data.num);
                warning += Singleton<LanguageHelper>.InStance().FindLanguage(50048);
            }
            else if (m_Data.type == 2) {
                warning += Singleton<LanguageHelper>.InStance().FindLanguage(50049);
                warning += string.Format("{0}", m_Data.num);
                warning += Singleton<LanguageHelper>.InStance().FindLanguage(50050);
            }

            // The prompt text depends on the type; Confirm and Cancel are the two button
            // callbacks.
            CueWindow.GetInit().Open(warning,E_CueType.TwoButton,Confirm,Cancel,"确定","取消",null);
        }
    }

    void Confirm() {
        // The balance check uses money for type 1 and gems for type 2; any other type returns
        // without sending a request.
        if (m_Data.type == 1) {
            if (PlayerHelper.InStance().GetMoney() < m_Data.num) {
                Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gold, SendMessageOptions.DontRequireReceiver);
                Base.GetInit().m_Girl.SendMessage("Change_BG", GameData.GetCurRoomBGResID(), SendMessageOptions.DontRequireReceiver);
                return;
            }
        }
        else if (m_Data.type == 2) {
            if (PlayerHelper.InStance().GetGem() < m_Data.num) {
                Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
                Base.GetInit().m_Girl.SendMessage("Change_BG", GameData.GetCurRoomBGResID(), SendMessageOptions.DontRequireReceiver);
                return;
            }
        }
        else {
            return;
        }

        ClothRoomBGHelper.InStance().OnAskBuyClothRoomBG(m_Data.nID, delegate(JObject resp) {
            int result = int.Parse(resp["result"].ToString());
            if (result == 2) {
                // SendMessage finds ChageBG by its exact name and ignores a missing receiver, so
                // the name must match the handler on that panel.
                Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("ChageBG", SendMessageOptions.DontRequireReceiver);
            }
            else {
                GameData.ShowNotice(result);

                Base.GetInit().m_Girl.SendMessage("Change_BG", GameData.GetCurRoomBGResID(), SendMessageOptions.DontRequireReceiver);
            }
            });
    }

    void Cancel() {
        Base.GetInit().m_Girl.SendMessage("Change_BG", GameData.GetCurRoomBGResID(), SendMessageOptions.DontRequireReceiver);
    }

    void SetIndex(int nIndex) {
        // Shows the index exactly as given, with no offset added.
        m_Index_Label.GetComponent<UILabel>().text = string.Format("{0}", nIndex);
    }
}
