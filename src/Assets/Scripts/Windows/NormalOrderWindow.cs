/*
 * Details panel for one normal shop order, opened from NormalOrderCD. SetData shows the customer
 * level, a text with the level and the number of clothes to sell, and one Item_Element per reward.
 * AcceptOrder counts the owned attire of the order's level. If there are too few, it opens a
 * message window. Otherwise it closes this panel, hides the shop window and scene, and passes the
 * order to ItemSelectWindow so the clothes can be chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NormalOrderWindow : MonoBehaviour
{
    //--------------------------------------
    //订单描述
    public UILabel m_Label_Content;
    //当前订单进度
    public UILabel m_Label_Progress;
    //完成订单提示
    public UILabel m_Label_Tip_0;
    //接受订单
    public UILabel m_Label_Accept;
    //客户等级
    public List<GameObject> m_LvList = new List<GameObject>();
    //--------------------------------------
    //元素
    public List<GameObject> m_ElementList = new List<GameObject>();

    //接取的订单
    AinShopWindow.NormalOrder m_Data = new AinShopWindow.NormalOrder();
    //模板数据
    ShopOrderInfo m_TleData = new ShopOrderInfo();

    // Use this for initialization
    void Start()
    {
        m_Label_Tip_0.text = "本单完成后可获得奖励：";
        m_Label_Accept.text = "提交订单";
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData(AinShopWindow.NormalOrder data)
    {
        m_Data = data;
        // This returns the template for the order's nID; if it is null, everything below stays
        // cleared and hidden.
        m_TleData = Singleton<ShopOrderHelper>.InStance().getOrderInfoById(m_Data.nID);

        for (int i = 0; i < m_LvList.Count; i++)
        {
            m_LvList[i].SetActive(false);
        }
        m_Label_Content.text = string.Empty;
        m_Label_Progress.text = string.Empty;
        for (int i = 0; i < m_ElementList.Count; i++)
        {
            m_ElementList[i].SetActive(false);
        }

        if (m_TleData != null)
        {
            for (int i = 0; i < m_LvList.Count; i++)
            {
                // Unlike the single marker in NormalOrderCD, every marker below lv is lit: level 3
                // lights the first three.
                if (i < m_TleData.lv)
                {
                    m_LvList[i].SetActive(true);
                }
                else
                {
                    m_LvList[i].SetActive(false);
                }
            }
            //-------------------------------------
            string sInfo = string.Empty;
            // Level and required count are placed inside fixed text, and the newline splits the
            // heading from the request line.
            sInfo += "普通销售订单：";
            sInfo += "\n";
            sInfo += "销售";
            sInfo += string.Format("{0}", m_TleData.lv);
            sInfo += "星";
            sInfo += "衣服";
            sInfo += string.Format("{0}", m_TleData.num);
            sInfo += "件";
            m_Label_Content.text = sInfo;
            //-------------------------------------
            for (int i = 0; i < m_ElementList.Count; i++)
            {
                // Slots past the number of prizes are hidden, and prizes beyond the number of
                // slots are not shown.
                if (i >= m_TleData.prize.Count)
                {
                    m_ElementList[i].SetActive(false);
                }
                else
                {
                    m_ElementList[i].SetActive(true);
                    m_ElementList[i].GetComponent<Item_Element>().SetData(m_TleData.prize[i]);
                }

            }
        }
    }

    void AcceptOrder()
    {
        Base.GetInit().GetWindow("Panel-Cover-ToAinShop").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);

        //数量修改
        int HadCount = 0;

        // This is the level matched against attire when the order has no template.
        int nLvTemp = 9999;
        if (m_TleData != null)
        {
            nLvTemp = m_TleData.lv;
        }

        // Same owned-count scan as in NormalOrderCD: parts 1 to 15, templates of the order's
        // level, positive counts summed.
        for (int nPart = 1; nPart <= 15; nPart++)
        {
            AttireTle[] temp = Singleton<AttireTleHelper>.InStance().FindAttireTleLt((AttireTle.EAvtPart)nPart);
            for (int i = 0; i < temp.Length; i++)
            {
                if (temp[i] != null)
                {
                    if (nLvTemp == temp[i].nLv)
                    {
                        AttireInst tempAttireInst = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(temp[i].nItemID);
                        if (tempAttireInst != null)
                        {
                            if (tempAttireInst.nNum > 0)
                            {
                                HadCount += tempAttireInst.nNum;
                            }
                        }
                    }
                }//temp[i] != null
            }
        }

        // Owning 3 with num 5 opens the confirm window with a shortfall message built from
        // HadCount.
        if (HadCount < m_TleData.num)
        {
            string sTip = string.Empty;
            sTip += "您当前只有 ";
            sTip += HadCount.ToString();
            sTip += " 件服装";
            sTip += "\n";
            sTip += "不足以完成此项订单";
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", sTip, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // The panel is deleted before the shop is hidden, and ItemSelectWindow then takes over
            // with the same order.
            Base.GetInit().DeleteWindow("Panel-NormalOrderWindow");

            Base.GetInit().GetWindow("Panel-AinShop").SetActive(false);
            Base.GetInit().GetScene("AinShop-Scene").SetActive(false);

            Base.GetInit().GetWindow("Panel-ItemSelectWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ItemSelectWindow").GetComponent<ItemSelectWindow>().SetData(m_Data);
        }
    }
	void Close()
	{
		// Closing deletes the panel instead of deactivating it.
		Base.GetInit().DeleteWindow("Panel-NormalOrderWindow");
	}

}
