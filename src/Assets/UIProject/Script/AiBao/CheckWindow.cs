/*
 * Shows the player's shop sale slots and lets the player withdraw one. Reset draws every slot
 * element from ShopHelper's cached item IDs and prices, and can request fresh data and redraw
 * again on success. UnCheckOne clears a slot's icon and asks the server to remove that item. It
 * then returns the item to the player and redraws. Each slot receives its data as an AttireInfo
 * through the "SetData" message.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices; //dll import
using Newtonsoft.Json.Linq;

public class CheckWindow : MonoBehaviour 
{
    /// <summary>
    /// The item ID and price sent to each Check_Element through SendMessage. An ID of 0 means the
    /// slot is empty.
    /// </summary>
    public struct AttireInfo
    {
        public int nID;
        public int nPrice;
    };
    public GameObject m_Label_Title;
	// Use this for initialization
    public List<GameObject> m_ElementList = new List<GameObject>();
	void Start() 
    {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage((int)eLanguage.UI_CHECKWINDOW_TITLE);
	}
    /// <summary>
    /// The cached data is drawn first so the slots fill at once. The server request, when asked
    /// for, redraws only if the result is kFind.
    /// </summary>
    void Reset(bool bRequestData)
    {
        RefreshElement();
        if(bRequestData)
        {
            Singleton<ShopHelper>.InStance().OnAskOnlineShopContent((JObject resp) =>
            {
                int nRes = (int)resp["result"];
                if (nRes == (int)eServerError.kFind)
                {
                    RefreshElement();
                }
                else
                {
                    GameData.ShowNotice(nRes);
                }
            });
        }
    }
    private void RefreshElement()
    {
        // Element i reads index i of ShopHelper's sale arrays, so those arrays need at least as
        // many entries as m_ElementList.
        for (int i = 0; i < m_ElementList.Count; i++)
        {
            AttireInfo info = new AttireInfo();
            info.nID = Singleton<ShopHelper>.InStance().mOnlineSaleItemID[i];
            info.nPrice = Singleton<ShopHelper>.InStance().mOnlineSalePrize[i];
            m_ElementList[i].SendMessage("SetData", info, SendMessageOptions.DontRequireReceiver);
        }
    }
    private void UnCheckOne(int nIndex)
    {
        // The icon is cleared before the empty-slot check, so even an empty slot gets its icon
        // cleared.
        m_ElementList[nIndex].SendMessage("ClearTexture", SendMessageOptions.DontRequireReceiver);
        if (Singleton<ShopHelper>.InStance().mOnlineSaleItemID[nIndex] == 0)
        {
            Debug.Log("撤销寄售，物品 == 0，中断");
            return;
        }
        // On success, the returned iid is wrapped as one attire item and shown as received, and
        // its cached texture is released. The slots are redrawn whatever the result.
        Singleton<ShopHelper>.InStance().OnAskOnlineRemoveItem(nIndex, (JObject resp) =>
        {
            int nRes = (int)resp["result"];
            int nItemID = (int)resp["iid"];
            if (nRes == (int)eServerError.kFind)
            {
                ItemDesc intoDepotItem = new ItemDesc();
                intoDepotItem.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                intoDepotItem.FillParam(nItemID, 1);
                DownloadManager.GetInit().UnLoadTexture(nItemID);
                GameData.ShowItemGet(intoDepotItem);

            }
            else
            {
                GameData.ShowNotice(nRes);
            }
            RefreshElement();
        });
    }
}
