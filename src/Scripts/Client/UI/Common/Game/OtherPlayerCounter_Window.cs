/*
 * Shows and buys from another player's shop slots. Reset stores the shop info and redraws every
 * row, and it must run first, since the other methods dereference m_Data. RefreshData patches one
 * slot from a sale result. Buy skips empty slots, sends a player short of gems to the pay tip, and
 * otherwise asks the server, clearing the slot on success. RefreshElement reads slots[i] and
 * price[i] for each row, so both arrays need at least as many entries as there are rows.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;


public class OtherPlayerCounter_Window : MonoBehaviour
{
    private SCLadyShopInfo m_Data;

    public GameObject m_Label_Title = null;
    public List<GameObject> m_ElementList = new List<GameObject>();

    private void Start()
    {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(LanguageHelper.eCommon.OtherPlayerCounter_Title);
    }

    private void Reset(SCLadyShopInfo data)
    {
        m_Data = data;
        RefreshElement();
    }

    /// <summary>
    /// Updates only the slot named by indx and then redraws all rows, so any other slot keeps its
    /// current values.
    /// </summary>
    private void RefreshData(SCAddOnlineSaleResult refreshInfo)
    {
        m_Data.slots[refreshInfo.indx] = refreshInfo.iid;
        m_Data.price[refreshInfo.indx] = refreshInfo.price;
        RefreshElement();
    }

    private void RefreshElement()
    {
        int count = m_ElementList.Count;
        for (int i = 0; i < count; i++)
        {
            CheckWindow.AttireInfo info;
            info = new CheckWindow.AttireInfo();
            info.nID = m_Data.slots[i];
            info.nPrice = m_Data.price[i];
            m_ElementList[i].SendMessage("SetData", info, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// nIndex comes from OtherPlayerCounter_Buy and indexes the slot and price arrays directly.
    /// </summary>
    private void Buy(int nIndex)
    {
        // A slot with item ID 0 is empty, so nothing happens.
        if (m_Data.slots[nIndex] == 0)
        {
            return;
        }

        // When the gem balance is below the price, the pay tip window opens in PayTip_Gem mode and
        // no request is sent.
        if (Singleton<PlayerHelper>.InStance().GetGem() < m_Data.price[nIndex])
        {
            Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
            return;
        }

        // The request carries the owner uid, the index, the item ID and the price as shown, so the
        // server receives exactly what the player saw.
        Singleton<ShopHelper>.InStance().OnAskOnlineBuyItem(m_Data.uid, nIndex, m_Data.slots[nIndex], m_Data.price[nIndex], (JObject resp) =>
        {
            int result = (int)resp["result"];
            // Result 2 clears the slot's item and price to 0 and redraws it. Any other code is
            // shown through GameData.ShowNotice and leaves the slot unchanged.
            if (result == 2)
            {
                m_Data.slots[nIndex] = 0;
                m_Data.price[nIndex] = 0;
                RefreshElement();
            }
            else
            {
                GameData.ShowNotice(result);
            }
        });
    }
}
