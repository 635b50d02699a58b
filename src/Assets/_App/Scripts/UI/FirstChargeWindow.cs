/*
 * Drives the first-charge reward window, which has two reward slots. Each slot is set by an item
 * ID in the inspector and a fixed welfare ID, 5000 or 5001. On enable it first loads the store
 * list if it is empty, then calls RefreshUI. RefreshUI shows each slot's outfit name and icon, and
 * sets the claim button from the player's claimed welfare IDs. Get_0 and Get_1 do one of two
 * things. If the player's paid total is below the slot's threshold, they start a payment for a
 * store item. If not, they ask the server for the prize, add the items, mark the welfare ID as
 * claimed and refresh.
 */
using UnityEngine;
using System;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

public class FirstChargeWindow : MonoBehaviour
{
    public int m_nItem_ID_0;
    public int m_nItem_ID_1;

    public GameObject m_Button_Get_0;
    public GameObject m_Button_Get_1;

    public UILabel m_Label_Get_0;
    public UILabel m_Label_Get_1;

    public UILabel m_Label_Name_0_0;
    public UILabel m_Label_Name_0_1;
    public UILabel m_Label_Name_1_0;
    public UILabel m_Label_Name_1_1;

    public GameObject m_Icon_0;
    public GameObject m_Icon_1;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void OnEnable()
    {
        if (Singleton<StoreHelper>.InStance().mStoreItems.Count == 0)
        {
            // When the store list is empty, it is fetched first. RefreshUI runs only if the
            // reply's result is 2; any other result is shown as a notice.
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
        // Names and icons are cleared first, so a slot whose item ID is not in the outfit table
        // stays blank.
        m_Label_Name_0_0.text = string.Empty;
        m_Label_Name_0_1.text = string.Empty;
        m_Label_Name_1_0.text = string.Empty;
        m_Label_Name_1_1.text = string.Empty;

        m_Icon_0.SetActive(false);
        m_Icon_1.SetActive(false);

        AttireTle curAttireItem_0 = Singleton<AttireTleHelper>.InStance().FindAttireTle(m_nItem_ID_0);
        if(null != curAttireItem_0)
        {
            m_Label_Name_0_0.text = string.Format("{0}", curAttireItem_0.strName);
            m_Label_Name_0_1.text = string.Format("{0}", curAttireItem_0.strName);
            m_Icon_0.SetActive(true);
            // The icon is filled in later, when the download callback returns; the slot is already
            // active by then.
            DownloadManager.GetInit().LoadTexture(curAttireItem_0.nItemID, (Texture pic) => {
                m_Icon_0.GetComponent<UITexture>().mainTexture = pic;
            });
        }

        AttireTle curAttireItem_1 = Singleton<AttireTleHelper>.InStance().FindAttireTle(m_nItem_ID_1);
        if (null != curAttireItem_1)
        {
            m_Label_Name_1_0.text = string.Format("{0}", curAttireItem_1.strName);
            m_Label_Name_1_1.text = string.Format("{0}", curAttireItem_1.strName);
            m_Icon_1.SetActive(true);
            DownloadManager.GetInit().LoadTexture(curAttireItem_1.nItemID, (Texture pic) => {
                m_Icon_1.GetComponent<UITexture>().mainTexture = pic;
            });
        }

        // A welfare ID found in mLadiesWealFlag means this reward was already claimed. The label
        // then reads claimed and the collider is turned off, so the button can't be pressed.
        if(true == Singleton<PlayerHelper>.InStance().mLadiesWealFlag.Contains(5000))
        {
            m_Label_Get_0.text = "已领取";
            m_Button_Get_0.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            m_Label_Get_0.text = "领取";
            m_Button_Get_0.GetComponent<BoxCollider>().enabled = true;
        }
        // The button is turned off and on so its components go through disable and enable again
        // after the collider change.
        m_Button_Get_0.SetActive(false);
        m_Button_Get_0.SetActive(true);

        if (true == Singleton<PlayerHelper>.InStance().mLadiesWealFlag.Contains(5001))
        {
            m_Label_Get_1.text = "已领取";
            m_Button_Get_1.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            m_Label_Get_1.text = "领取";
            m_Button_Get_1.GetComponent<BoxCollider>().enabled = true;
        }
        m_Button_Get_1.SetActive(false);
        m_Button_Get_1.SetActive(true);

    }

    void Get_0()
    {
        // 如果没有支付过，则跳转到10元钻支付
        if (Singleton<PlayerHelper>.InStance().mPayRmbNewVer < 100)
        {
            RMBGoodsCtx curGoodsInfo = null;
            // QuickBuyWindow.GetPayInfo(2) picks the store entry for this payment. Nothing happens
            // if it returns null.
            curGoodsInfo = QuickBuyWindow.GetPayInfo(2);
            if (null != curGoodsInfo)
            {
                ShareManager.GetInit().Pay_360(curGoodsInfo.price, curGoodsInfo.id, 1);
            }
        }
        else
        {
            CSAskWealGiftPrize csdata = new CSAskWealGiftPrize();
            //首冲10钻
            csdata.wealid = 5000;
            // The reward is only granted on result 2. With any other result the handler does
            // nothing, and the button stays claimable.
            UnityHttpHelper.InStance().Post(csdata, 10000, (JObject resp) => {
                int nResult = (int)resp["result"];
                if (2 == nResult)
                {
                    List<ItemDesc> listShowItemDesc = new List<ItemDesc>();

                    // 领奖
                    JArray jsonbuildings = JArray.Parse(resp["prizes"].ToString());
                    for (int i = 0; i < jsonbuildings.Count; i++)
                    {
                        ItemDesc pItemDesc = new ItemDesc();
                        pItemDesc.type = (int)jsonbuildings[i]["type"];
                        pItemDesc.param = (int)jsonbuildings[i]["param"];
                        Singleton<PlayerHelper>.InStance().AddItem(pItemDesc);
                        GameData.ShowItemGet(pItemDesc);
                    }

                    // Adding 5000 locally makes the RefreshUI that follows show the slot as
                    // claimed without reloading player data.
                    Singleton<PlayerHelper>.InStance().mLadiesWealFlag.Add(5000);
                    RefreshUI();

                }
            });
        }
    }

    void Get_1()
    {
        // 如果没有支付过，则跳转到60元钻支付
        if (Singleton<PlayerHelper>.InStance().mPayRmbNewVer < 600)
        {
            RMBGoodsCtx curGoodsInfo = null;
            curGoodsInfo = QuickBuyWindow.GetPayInfo(3);
            if (null != curGoodsInfo)
            {
                ShareManager.GetInit().Pay_360(curGoodsInfo.price, curGoodsInfo.id, 1);
            }
        }
        else
        {
            CSAskWealGiftPrize csdata = new CSAskWealGiftPrize();
            //首冲60钻
            csdata.wealid = 5001;
            UnityHttpHelper.InStance().Post(csdata, 10000, (JObject resp) => {
                int nResult = (int)resp["result"];
                if (2 == nResult)
                {
                    List<ItemDesc> listShowItemDesc = new List<ItemDesc>();

                    // 领奖
                    JArray jsonbuildings = JArray.Parse(resp["prizes"].ToString());
                    for (int i = 0; i < jsonbuildings.Count; i++)
                    {
                        ItemDesc pItemDesc = new ItemDesc();
                        pItemDesc.type = (int)jsonbuildings[i]["type"];
                        pItemDesc.param = (int)jsonbuildings[i]["param"];
                        Singleton<PlayerHelper>.InStance().AddItem(pItemDesc);
                        GameData.ShowItemGet(pItemDesc);
                    }

                    Singleton<PlayerHelper>.InStance().mLadiesWealFlag.Add(5001);
                    RefreshUI();

                }
            });
        }
    }

    void Close()
    {
        Base.GetInit().DeleteWindow("Panel-FirstChargeWindow");
    }
}
