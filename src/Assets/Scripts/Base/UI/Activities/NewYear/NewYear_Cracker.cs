/*
 * Runs a panel where the player spends gems to fire one listed element or all of them, then asks
 * the server for the result. OnEnable sends an init request and calls RefreshUI, which writes the
 * costs and the count of material 84 and gives each element its list index through SetIndex. A
 * click on an element comes back here as Select(index). Select and FireAll both check the gem
 * balance, play element effects and show m_Cover_Obj, then send the request one second later. A
 * reply with result 2 shows what was gained and refreshes the labels.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class NewYear_Cracker : MonoBehaviour
{
    public GameObject m_Label_Title;
    public GameObject m_Label_Info_0;
    public GameObject m_Label_Info_1;
    public GameObject m_Label_Info_2;
    public GameObject m_Label_Info_3;
    public GameObject m_Label_Info_4;
    /// <summary>
    /// Info_5 and Info_6 are left out of Start; RefreshUI rewrites them with the costs and the
    /// material count on every refresh.
    /// </summary>
    public GameObject m_Label_Info_5;
    public GameObject m_Label_Info_6;
    public GameObject m_Label_FireAll;
    public GameObject m_Label_ToExchange;
    /// <summary>
    /// An element's position in this list is the index RefreshUI gives it, and the index it later
    /// sends back in Select.
    /// </summary>
    public List<GameObject> m_ElementList = new List<GameObject>();
    /// <summary>
    /// Shown while a fire request waits out its one-second delay, and hidden again when the request
    /// is sent.
    /// </summary>
    public GameObject m_Cover_Obj;

	// Use this for initialization
	void Start () {
        // Unity runs OnEnable before Start, so these static texts are set after the first
        // RefreshUI has already filled the dynamic labels.
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50051);
        m_Label_Info_0.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50052);
        m_Label_Info_1.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50053);
        m_Label_Info_2.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50054);
        m_Label_Info_3.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50055);
        m_Label_Info_4.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50056);
        m_Label_FireAll.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50057);
        m_Label_ToExchange.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50058);
    }

    // Update is called once per frame
    void Update() {

    }

    void OnEnable() {
        // The reply arrives later through the callback. RefreshUI below runs first with whatever
        // costs and counts the helper already holds, and runs again when the reply carries result
        // 2.
        Singleton<SpringFestivalHelper>.InStance().OnAskSpringFestInitialize(delegate(JObject resp) {
            int result = int.Parse(resp["result"].ToString());
            if (result==2){
                RefreshUI();
            }
            else {
                // Any result other than 2 goes to the shared notice display and leaves the labels
                // as they are.
                GameData.ShowNotice(result);
            }
        });

        RefreshUI();

        // Hides a cover that may still be up from an earlier opening of the panel.
        m_Cover_Obj.SetActive(false);
    }

    void RefreshUI() {
        string warning = string.Empty;
        warning += Singleton<LanguageHelper>.InStance().FindLanguage(50059);
        // With costs 10 and 50 the text reads text 50059, then 10, then text 50060, a line break,
        // text 50061, then 50, then text 50062.
        warning += string.Format("{0}", Singleton<SpringFestivalHelper>.InStance().mFireOneSquibCostGem);
        warning += Singleton<LanguageHelper>.InStance().FindLanguage(50060);
        warning += "\n";
        warning += Singleton<LanguageHelper>.InStance().FindLanguage(50061);
        warning += string.Format("{0}", Singleton<SpringFestivalHelper>.InStance().mFrieAllSquibCostGem);
        warning += Singleton<LanguageHelper>.InStance().FindLanguage(50062);

        m_Label_Info_5.GetComponent<UILabel>().text = warning;

        // nHas stays 0 when material 84 is not found, so the label shows 0 instead of failing.
        int nHas = 0;
        LadiesAsset ctx = Singleton<MaterialDepotHelper>.InStance().FindMaterial(84);//鞭炮数量，客户端物品id为84
        if (ctx != null) {
            nHas = ctx.num;
        }
        m_Label_Info_6.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50063);
        m_Label_Info_6.GetComponent<UILabel>().text += string.Format("{0}", nHas);

        // Each element stores its list position so that its OnClick can report it back through
        // Select.
        for (int i = 0; i < m_ElementList.Count; i++) {
            m_ElementList[i].SendMessage("SetIndex", i, SendMessageOptions.DontRequireReceiver);
        }
    }

    void FireAll() {
        // Only the local gem balance is checked. When it is short, the pay tip window opens in its
        // gem mode, and nothing is fired or sent.
        if (PlayerHelper.InStance().GetGem() < Singleton<SpringFestivalHelper>.InStance().mFrieAllSquibCostGem) {
            Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
            return;
        }

        // Every element plays its effect. The effect and the one-second Invoke delay run side by
        // side, so the request goes out as the effects end.
        for (int i = 0; i < m_ElementList.Count; i++) {
            m_ElementList[i].SendMessage("ShowEffect", SendMessageOptions.DontRequireReceiver);
        }

        m_Cover_Obj.SetActive(true);
        // Invoke finds the method by name, so renaming SendMsgToServer_All breaks this without a
        // compile error.
        Invoke("SendMsgToServer_All", 1.0f);
    }

    void SendMsgToServer_All() {
        m_Cover_Obj.SetActive(false);

        Singleton<SpringFestivalHelper>.InStance().OnAskFireAllSquib(delegate(JObject resp) {
            int result = int.Parse(resp["result"].ToString());
            if (result == 2){
                // The fields are read with int.Parse, so a missing or non-numeric field throws
                // inside the callback.
                int iItemID = int.Parse(resp["item"].ToString());
                int nCount = int.Parse(resp["num"].ToString());
                int nTotal = int.Parse(resp["total"].ToString());

                ItemDesc itemDesc = new ItemDesc();
                // The gain is shown as a material with id item and count num.
                itemDesc.type = (int)EGameItemType.EITEM_TYPE_MATERIAL;
                itemDesc.FillParam(iItemID, nCount);
                GameData.ShowItemGet(itemDesc);

                RefreshUI();
            }
            else {
                GameData.ShowNotice(result);
            }
        });
    }

    void SendMsgToServer_One() {
        m_Cover_Obj.SetActive(false);

        Singleton<SpringFestivalHelper>.InStance().OnAskFireOneSquib(delegate(JObject resp) {
            int result = int.Parse(resp["result"].ToString());
            if (result == 2) {
                int iItemID = int.Parse(resp["item"].ToString());
                int nCount = int.Parse(resp["num"].ToString());
                int nTotal = int.Parse(resp["total"].ToString());

                // A count of zero opens the confirm window with text 50064 instead of the item
                // popup. RefreshUI runs in both cases.
                if (nCount == 0) {
                    Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
                    Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50064), SendMessageOptions.DontRequireReceiver);
                }
                else {
                    ItemDesc itemDesc = new ItemDesc();
                    itemDesc.type = (int)EGameItemType.EITEM_TYPE_MATERIAL;
                    itemDesc.FillParam(iItemID, nCount);
                    GameData.ShowItemGet(itemDesc);
                }

                RefreshUI();
            }
            else {
                GameData.ShowNotice(result);
            }
        });
    }

    /// <summary>
    /// Close deletes this panel first, and then the exchange panel is activated.
    /// </summary>
    void ToExchange() {
        Close();
        Base.GetInit().GetWindow("Panel-NewYear-Suit").SetActive(true);
    }

    void Close() {
        Base.GetInit().GetWindow("Panel-NewYear-Cracker").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-NewYear-Cracker");
    }

    void Select(int nIndex) {
        // Uses the single-fire cost. The gem check, effect and delay follow FireAll, but only the
        // element whose index equals nIndex plays its effect.
        if (PlayerHelper.InStance().GetGem() < Singleton<SpringFestivalHelper>.InStance().mFireOneSquibCostGem) {
            Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
            return;
        }

        // An nIndex outside the list matches no element, yet the cover and the delayed request
        // still run.
        for (int i = 0; i < m_ElementList.Count; i++) {
            if (nIndex == i) {
                m_ElementList[i].SendMessage("ShowEffect", SendMessageOptions.DontRequireReceiver);
            }
        }

        m_Cover_Obj.SetActive(true);
        Invoke("SendMsgToServer_One", 1.0f);
    }
}
