/*
 * Runs a quick-purchase panel that lists one of three offer groups (gold, gem or power) and
 * carries out the chosen purchase. A caller sends Reset with the group type. Reset makes sure
 * store content has been requested, then RefreshUI hides every element, shows only the chosen
 * group and asks each of its elements to fill itself through SetElement. A click arrives as Buy
 * with an index from 0 to 8. Each index maps to a fixed gold or power deal paid in gems, or to a
 * paid gem pack looked up through GetPayInfo. Successful replies carry new totals, which are
 * written into PlayerHelper.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class QuickBuyWindow : MonoBehaviour
{
    public GameObject								m_Label_Info;
    public GameObject								m_Label_Title;
    public GameObject 								m_Label_Close;

    /// <summary>
    /// Holds the offer group that RefreshUI shows. Only Reset changes it, and it starts as the gold
    /// group.
    /// </summary>
    private EUI_Type 								m_eType = EUI_Type.QuickBuy_Gold;
    /// <summary>
    /// Each list holds the element objects of one group. RefreshUI toggles whole lists, so an
    /// element placed in the wrong list shows with the wrong group.
    /// </summary>
    public List<GameObject> 						m_Element_Gold  = new List<GameObject>();
    public List<GameObject> 						m_Element_Gem   = new List<GameObject>();
    public List<GameObject> 						m_Element_Power = new List<GameObject>();
    //******************************************************************************
	void Start ()
    {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50627);
        m_Label_Close.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50628);
	}
    //******************************************************************************
    void Reset(EUI_Type eType)
    {
        m_eType = eType;

        // Store content is requested only while the item list is empty. RefreshUI then waits for
        // an OK reply. On any other result only the notice is shown, and the element states are
        // left untouched.
        if (Singleton<StoreHelper>.InStance().mStoreItems.Count == 0)
        {
            Singleton<StoreHelper>.InStance().OnAskStoreContent(delegate(JObject resp)
            {
                Int32 nFlag = (Int32)resp["result"]; 
                if (nFlag == (Int32)ROError.OK)
                {
                   RefreshUI();
                }
                else
                {
                    GameData.ShowNotice(nFlag);
                }
                return;
            });
        }
        else
        {
            RefreshUI();
        }
    }
    //******************************************************************************
    void RefreshUI()
    {
        //默认让所有元素隐藏
        for (Int32 i = 0; i < m_Element_Gold.Count; i++)
        {
            // All three groups are hidden first, so switching type never leaves the previous group
            // visible.
            m_Element_Gold[i].SetActive(false);
        }
        for (Int32 i = 0; i < m_Element_Gem.Count; i++)
        {
            m_Element_Gem[i].SetActive(false);
        }
        for (Int32 i = 0; i < m_Element_Power.Count; i++)
        {
            m_Element_Power[i].SetActive(false);
        }

        m_Label_Info.GetComponent<UILabel>().text = string.Empty;
        // An unknown type falls to default, which leaves every element hidden and the info label
        // empty.
        switch (m_eType)
        {
            //购买金币
            case EUI_Type.QuickBuy_Gold:
                for (Int32 i = 0; i < m_Element_Gold.Count; i++)
                {
                    m_Element_Gold[i].SetActive(true);
                    // SetElement is dispatched by name, and DontRequireReceiver skips an element
                    // without that method silently. QuickBuy_Element implements SetElement and
                    // fills its labels from its own index.
                    m_Element_Gold[i].SendMessage("SetElement", SendMessageOptions.DontRequireReceiver);
                }
                break;
            //购买宝石
            case EUI_Type.QuickBuy_Gem:
                for (Int32 i = 0; i < m_Element_Gem.Count; i++)
                {
                    m_Element_Gem[i].SetActive(true);
                    m_Element_Gem[i].SendMessage("SetElement", SendMessageOptions.DontRequireReceiver);
                }
                break;
            //购买体力
            case EUI_Type.QuickBuy_Power:
                for (Int32 i = 0; i < m_Element_Power.Count; i++)
                {
                    m_Element_Power[i].SetActive(true);
                    m_Element_Power[i].SendMessage("SetElement", SendMessageOptions.DontRequireReceiver);
                }
                break;
            default: break;
        }
    }
    //******************************************************************************
    void BuyGold(Int32 nNum,Int32 nCost)
    {
        // The gem balance is compared with the cost only on the client. When it falls short, the
        // quick-buy panel is toggled off and on and told to show the gem group instead of sending
        // a request. Example: with 30 gems, the 50-gem deal (index 1) leads to the gem group.
        if (Singleton<PlayerHelper>.InStance().GetGem() < nCost)
        {
            Base.GetInit().GetWindow("Panel-QuickBuyWindow").SetActive(false);
            Base.GetInit().GetWindow("Panel-QuickBuyWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-QuickBuyWindow").SendMessage("Reset", EUI_Type.QuickBuy_Gem,SendMessageOptions.DontRequireReceiver);
        }
        else
        {
             CSAskPurchaseForGold reqCtx = new CSAskPurchaseForGold();
             reqCtx.uid  = Singleton<PlayerHelper>.InStance().mUID;
             reqCtx.gold = nNum;

             // The request carries only the amount. On OK, the reply's gem and gold totals replace
             // the local values rather than the cost being subtracted here. The reward popup shows
             // nNum, the amount asked for.
             UnityHttpHelper.InStance().Post(reqCtx, (Int32)TimeOutDefine.NormalReqTimeOut, delegate(JObject resp)
             {
                 Int32 nFlag     = (Int32)resp["result"];
                 UnityEngine.Debug.Log("购买金币" + nFlag);
                 if (nFlag == (Int32)ROError.OK)
                 {
                     Int32 nGem  = (Int32)resp["gems"];
                     Int32 nGold = (Int32)resp["gold"];
                     Singleton<PlayerHelper>.InStance().SetGem(nGem);
                     Singleton<PlayerHelper>.InStance().SetMoney(nGold);

                     ItemDesc itemDesc = new ItemDesc();
                     itemDesc.type = (Int32)EGameItemType.EITEM_TYPE_MONEY;
                     itemDesc.FillParam(nNum, 0);
                     GameData.ShowItemGet(itemDesc);

                     StatAgent.onEvent(StatAgent.buygold + "");
                 }
                 else
                 {
                     GameData.ShowNotice(nFlag);
                 }
             }); 
        }
    }
    //******************************************************************************
    void BuyPower(Int32 nNum,Int32 nCost)
    {
        // A gem shortfall switches the panel to the gem group. On success, the server's gem and
        // power totals overwrite the local ones.
        if (Singleton<PlayerHelper>.InStance().GetGem() < nCost)
        {
            Base.GetInit().GetWindow("Panel-QuickBuyWindow").SetActive(false);
            Base.GetInit().GetWindow("Panel-QuickBuyWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-QuickBuyWindow").SendMessage("Reset", EUI_Type.QuickBuy_Gem,SendMessageOptions.DontRequireReceiver);
        }
        else
        {
             CSAskPurchaseForPower reqCtx = new CSAskPurchaseForPower();
             reqCtx.uid   = Singleton<PlayerHelper>.InStance().mUID;
             reqCtx.power = nNum;

             UnityHttpHelper.InStance().Post(reqCtx, (Int32)TimeOutDefine.NormalReqTimeOut, delegate(JObject resp)
             {
                 Int32 nFlag     = (Int32)resp["result"];
                 UnityEngine.Debug.Log("购买体力" + nFlag);
                 if (nFlag == (Int32)ROError.OK)
                 {   
                     Int32 nGem      = (Int32)resp["gems"];
                     Int32 nPower    = (Int32)resp["power"];
                     Singleton<PlayerHelper>.InStance().SetGem(nGem);
                     Singleton<PlayerHelper>.InStance().SetPower(nPower);

                     ItemDesc itemDesc = new ItemDesc();
                     itemDesc.type = (Int32)EGameItemType.EITEM_TYPE_POWER;
                     itemDesc.FillParam(nNum, 0);
                     GameData.ShowItemGet(itemDesc);

                     StatAgent.onEvent(StatAgent.buypower + "");
                 }
                 else
                 {
                     GameData.ShowNotice(nFlag);
                 }
             }); 
        }
    }
    //******************************************************************************
    void Buy(Int32 nIndex)
    {
        // This index table is shared with QuickBuy_Element.SetElement, which shows the matching
        // texts. Indexes 0 to 2 buy 5000, 25000 or 50000 gold for 10, 50 or 100 gems. Indexes 3 to
        // 5 start a payment for pay entries with ids 2, 3 and 4. Indexes 6 to 8 buy 10, 20 or 30
        // power at one gem per point. Changing an amount here without the label there makes the
        // two disagree. Any other index does nothing.
        switch (nIndex)
        {
            case 0:  BuyGold(5000,10); break;
            case 1:  BuyGold(25000,50); break;
            case 2:  BuyGold(50000,100); break;
            case 3: 
                {
                    // If no pay entry has this id, the click does nothing.
                    RMBGoodsCtx rmbGoodsCtx = GetPayInfo(2);
                    if (rmbGoodsCtx != null)
                    {
                        ShareManager.GetInit().Pay_360(rmbGoodsCtx.price, rmbGoodsCtx.id, 1);
                    }
                }
                break;
            case 4: 
                {
                    RMBGoodsCtx rmbGoodsCtx = GetPayInfo(3);
                    if (rmbGoodsCtx != null)
                    {
                        ShareManager.GetInit().Pay_360(rmbGoodsCtx.price, rmbGoodsCtx.id, 1);
                    }
                }
                break;
            case 5:
                {
                    RMBGoodsCtx rmbGoodsCtx = GetPayInfo(4);
                    if (rmbGoodsCtx != null)
                    {
                        ShareManager.GetInit().Pay_360(rmbGoodsCtx.price, rmbGoodsCtx.id, 1);
                    }
                }
                break;
            case 6:  BuyPower(10,10); break;
            case 7:  BuyPower(20,20); break;
            case 8:  BuyPower(30,30); break;
            default: break;
        }
    }
    //******************************************************************************
    public static RMBGoodsCtx GetPayInfo(Int32 nID)
    {
        RMBGoodsCtx rmbGoodsCtx = null;
        for (Int32 i = 0; i < Singleton<StoreHelper>.InStance().mStorePay.Count; i++)
        {
            if (nID == Singleton<StoreHelper>.InStance().mStorePay[i].id)
            {
                rmbGoodsCtx = Singleton<StoreHelper>.InStance().mStorePay[i];
            }
        }
        return rmbGoodsCtx;
    }
}
