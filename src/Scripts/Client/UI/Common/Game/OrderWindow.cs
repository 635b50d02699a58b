/*
 * Lists the player's current orders. Start sets the title and asks the server for order content;
 * on success, Reset fills the rows. Reset also runs by message when the detail or result panel
 * closes. Close hides the panel, deletes it together with the detail, result and confirm panels,
 * and returns to the AinShop window and scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Newtonsoft.Json.Linq;

public class OrderWindow : MonoBehaviour
{
    /// <summary>
    /// Order table entries for the current rows, rebuilt from scratch on every Reset.
    /// </summary>
    List<MissionOrderTle> m_OrderData = new List<MissionOrderTle>();
    public GameObject m_Title_Label = null;
    public List<GameObject> m_ElementList = new List<GameObject>();

    private void Start()
    {
        m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(LanguageHelper.eCommon.Order_Title);

		Singleton<PlayerMissionHelper>.InStance().OnAskOrderMissionContent((Action<JObject>)((JObject resp) =>
        {
            int result = (int)resp["result"];
            if (result == (int)MainClient.NetworkDefine.PlayerResult.Success)
            {
                Reset();
            }
            else
            {
                GameData.ShowNotice(result);
            }
        }));
    }

    private void Reset()
    {
        // Reads the player's order IDs directly; a failed request only shows a notice and leaves
        // the rows as they were.
        List<int> orders = Singleton<PlayerMissionHelper>.InStance().mOrders;
        m_OrderData.Clear();
        for (int i = 0; i < orders.Count; i++)
        {
            MissionOrderTle data = Singleton<MissionOrderTleHelper>.InStance().FindOrderTle(orders[i]);
            // IDs missing from the table are skipped, and later entries move up. For example,
            // orders [5, 9, 7] with 9 missing give [5, 7]: row 0 shows 5, row 1 shows 7, and row 2
            // is hidden.
            if (data != null)
            {
                m_OrderData.Add(data);
            }
        }

        for (int i=0;i<m_ElementList.Count;i++)
        {
            // Rows past the data count are hidden; orders beyond the number of rows are not shown
            // at all.
            if (i>= m_OrderData.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetOrderData", m_OrderData[i], SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void Close()
    {
        // This panel is hidden before the four order panels are deleted. The AinShop window and
        // scene are each activated before they receive Reset.
        Base.GetInit().GetWindow("Panel-OrderWindow").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-OrderWindow");
        Base.GetInit().DeleteWindow("Panel-OrderDetail");
        Base.GetInit().DeleteWindow("Panel-OrderResult");
        Base.GetInit().DeleteWindow("Panel-OrderConfirm");
     
        // 自助售货机
        Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);
        Base.GetInit().GetWindow("Panel-AinShop").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
        Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }
}
