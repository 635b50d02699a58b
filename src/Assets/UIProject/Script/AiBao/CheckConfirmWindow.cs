/*
 * Drives the dialog that puts one piece of attire on sale in a shop slot at a price the player
 * picks. Reset loads the item and resets the price. Price_Add and Update keep the price label
 * clamped to the range 100 to 9999. Confirm sends the listing to the server and switches straight
 * back to the shop screens without waiting for the reply. SetCheckIndex supplies the slot number
 * that Confirm sends.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices; //dll import
using Newtonsoft.Json.Linq;

public class CheckConfirmWindow : MonoBehaviour 
{
    public GameObject m_Label_Tip;
    public GameObject m_Label_Confirm;
    public GameObject m_Label_Cancel;

    public GameObject m_IconObj;
    public GameObject m_Label_Price;
	// Use this for initialization
	void OnEnable()
    {
        // The labels are refreshed on every enable, not only once, so each time the dialog reopens
        // it shows the current language's text.
        m_Label_Tip.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage((int)eLanguage.UI_CHECK_TIP_TITLE);
        m_Label_Confirm.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage((int)eLanguage.UI_CHECK_TIP_CONFIRM_BTN);
        m_Label_Cancel.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage((int)eLanguage.UI_CHECK_TIP_CANCEL_BTN);//取消
    }
	
	// Update is called once per frame
    AttireTle m_Data = new AttireTle();
    /// <summary>
    /// The slot index passed to OnAskOnlineAddItem. It stays 0 until SetCheckIndex is called.
    /// </summary>
    private int m_nCheckIndex;
    private int m_nGem = 100;
    /// <summary>
    /// The lowest allowed price. Reset uses it as the starting price, and every clamp uses it as
    /// the floor.
    /// </summary>
    private int m_nSalePrice_Min = 100;
    /// <summary>
    /// Re-reads the price label every frame, so text typed into it is normalised. For example, "50"
    /// becomes 100 and "12000" becomes 9999. An empty label is skipped, and non-numeric text makes
    /// Convert.ToInt32 throw a FormatException.
    /// </summary>
    void Update()
    {
        string gemS = m_Label_Price.GetComponent<UILabel>().text;
        if (gemS.Length == 0)
            return;
        m_nGem = Convert.ToInt32(gemS);
        m_nGem = Mathf.Clamp(m_nGem, m_nSalePrice_Min, 9999);
        m_Label_Price.GetComponent<UILabel>().text = string.Format("{0}", m_nGem);
    }
    /// <summary>
    /// When the ID is unknown, the icon sprite and the price label are cleared. Update then stops
    /// rewriting the label, and Confirm refuses to send anything.
    /// </summary>
    private void Reset(int nID)
    {
        m_Data = Singleton<AttireTleHelper>.InStance().FindAttireTle(nID);
        m_nGem = m_nSalePrice_Min;
        if (m_Data == null)
        {
             m_IconObj.GetComponent<UISprite>().spriteName = string.Empty;
            m_Label_Price.GetComponent<UILabel>().text = string.Empty;
            return;
        }
        else
        {
            // The texture arrives through a callback, so the icon may show an earlier image until
            // the download finishes.
            DownloadManager.GetInit().LoadTexture(m_Data.nItemID, (Texture pic) =>
            {
                m_IconObj.GetComponent<UITexture>().mainTexture = pic;
            });
            m_Label_Price.GetComponent<UILabel>().text = string.Format("{0}", m_nGem);
        }
    }

    private void SetCheckIndex(int nIndex)
    {
        m_nCheckIndex = nIndex;
    }
    /// <summary>
    /// Steps the price by one and clamps it. For example, pressing minus at 100 gives 99, which the
    /// clamp returns to 100.
    /// </summary>
    private void Price_Add(bool bAdd)
    {
        if (bAdd)
            m_nGem++;
        else
        {
            m_nGem--;
        }
        m_nGem = Mathf.Clamp(m_nGem, m_nSalePrice_Min, 9999);
        m_Label_Price.GetComponent<UILabel>().text = string.Format("{0}", m_nGem);
    }
    void Confirm()
    {
        m_nGem = Mathf.Clamp(m_nGem, m_nSalePrice_Min, 9999);
        // Returns before any window change, so with no item loaded the dialog stays open.
        if (m_Data == null)
            return;
        Singleton<ShopHelper>.InStance().OnAskOnlineAddItem(m_nCheckIndex, m_Data.nItemID, m_nGem, (JObject resp) =>
        {
            int nRes = (int)resp["result"];
            if (nRes == (int)eServerError.kFind)
            {
                // When the server accepts the listing, the check window reopens with Reset(false),
                // which redraws from ShopHelper's cached lists without a second request. Any other
                // result is shown as a notice.
                Base.GetInit().GetWindow("Panel-CheckWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-CheckWindow").SendMessage("Reset", false, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                GameData.ShowNotice(nRes);
            }
        });
        // These window switches run right after the request is sent, before the callback above, so
        // the shop is visible while the reply is pending.
        Base.GetInit().GetWindow("Panel-CheckConfirm").SetActive(false);
        Base.GetInit().GetWindow("Panel-ClothingList").SetActive(false);
        
        Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);
        Base.GetInit().GetWindow("Panel-AinShop").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
        Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }
}
