/*
 * Lists the store goods for one mall tab on fixed label slots. Reset records the tab and hides the
 * pay page. It loads the store from the server first if StoreHelper holds no items. RefreshUI then
 * keeps the items whose label matches the tab and writes title and price into the slots. Close
 * shows the loading cover, and 1.45 s later it deletes this panel and returns to the world map.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

// 商城窗口 (Panel-MallWindow): 推荐/购买/兑换/礼包各页列出本栏位(label)的商城物品, 充值页为 PayGemWindow; 关闭返回地图
public class MallWindow : MonoBehaviour
{
    public GameObject m_PayGem_Obj;
    public List<GameObject> m_GoodsList = new List<GameObject>();

    private EUI_Type m_eType = EUI_Type.Mall_Commend;

    void Reset(EUI_Type eType)
    {
        m_eType = eType;
        m_PayGem_Obj.SetActive(false);
        // The store is fetched only while the cached list is empty; otherwise the cached items are
        // shown at once.
        if (Singleton<StoreHelper>.InStance().mStoreItems.Count == 0)
        {
            Singleton<StoreHelper>.InStance().OnAskStoreContent((JObject resp) =>
            {
                int nResult = (int)resp["result"];
                if (2 == nResult)
                {
                    RefreshUI();
                }
                else
                {
                    GameData.ShowNotice(nResult);
                }
            });
        }
        else
        {
            RefreshUI();
        }
    }

    void RefreshUI()
    {
        List<LadiesStoreGoods> goodsList = new List<LadiesStoreGoods>();
        for (int i = 0; i < Singleton<StoreHelper>.InStance().mStoreItems.Count; i++)
        {
            // The label is the tab's numeric distance from Mall_Commend: Mall_Commend itself
            // matches label 0, and a tab one value above matches label 1.
            if (Singleton<StoreHelper>.InStance().mStoreItems[i].label == m_eType - EUI_Type.Mall_Commend)
            {
                goodsList.Add(Singleton<StoreHelper>.InStance().mStoreItems[i]);
            }
        }
        for (int i = 0; i < m_GoodsList.Count; i++)
        {
            m_GoodsList[i].SetActive(i < goodsList.Count);
            if (i < goodsList.Count)
            {
                // An agio of 0 shows the list price. For price 100 and agio 80, the slot shows 80.
                int nPrice = goodsList[i].agio == 0 ? goodsList[i].price : goodsList[i].agio;
                m_GoodsList[i].GetComponent<UILabel>().text = string.Format("{0} {1}", goodsList[i].title, nPrice);
            }
        }
        //充值页已打开时随商城内容刷新
        if (m_PayGem_Obj.activeSelf)
        {
            // Switching it off and on again makes Unity fire its disable and enable callbacks once
            // more.
            m_PayGem_Obj.SetActive(false);
            m_PayGem_Obj.SetActive(true);
        }
    }

    //打开充值页
    void PayEvent()
    {
        m_PayGem_Obj.SetActive(true);
    }

    void Close()
    {
        SmallLoading.GetInit().Open(5.0f, true);
        Invoke("ToWorldMap", 1.45f);
    }

    void ToWorldMap()
    {
        Base.GetInit().GetWindow("Panel-MallWindow").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-MallWindow");

        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }
}
