/*
 * Holds two per-element scripts for the quick-buy panel. QuickBuy_Buy forwards a click as a Buy
 * message carrying its index. QuickBuy_Element fills an element's texts and currency icon when the
 * window sends SetElement. Both use the same index numbering as QuickBuyWindow.Buy. An element and
 * its button must therefore carry the same m_nIndex, or the shown offer will not match the
 * purchase made.
 */
using System;
using UnityEngine;

//******************************************************************************
public class QuickBuy_Buy : MonoBehaviour
{
    /// <summary>
    /// This index, from 0 to 8, is passed to QuickBuyWindow.Buy, which ignores values outside that
    /// range.
    /// </summary>
    public Int32 m_nIndex;
    //******************************************************************************
    void OnClick()
    {
        // The message goes to the panel found by name, not to a parent object, so the button does
        // not depend on where it sits in the hierarchy.
        Base.GetInit().GetWindow("Panel-QuickBuyWindow").SendMessage("Buy", m_nIndex, SendMessageOptions.DontRequireReceiver);
    }
}


public class QuickBuy_Element : MonoBehaviour
{
    public Int32 m_nIndex;
    public GameObject m_InfoLabel;
    public GameObject m_PriceLabel;
    public GameObject m_Gem_Obj;
    public GameObject m_RMB_Obj;
    //******************************************************************************
    void SetElement()
    {
        // Everything is cleared and both icons hidden first. An unknown index or a missing pay
        // entry therefore leaves a blank element rather than text from an earlier call.
        m_InfoLabel.GetComponent<UILabel>().text  = string.Empty;
        m_PriceLabel.GetComponent<UILabel>().text = string.Empty;
        m_Gem_Obj.SetActive(false);
        m_RMB_Obj.SetActive(false);

        switch (m_nIndex)
        {
            // Gold and power deals use fixed texts and the gem icon. Their prices must stay in
            // step with the costs hard-coded in QuickBuyWindow.Buy.
            case 0: m_InfoLabel.GetComponent<UILabel>().text = "金币+5000";
                    m_PriceLabel.GetComponent<UILabel>().text = "10";
                    m_Gem_Obj.SetActive(true);
                    break;
            case 1: m_InfoLabel.GetComponent<UILabel>().text = "金币+25000";
                    m_PriceLabel.GetComponent<UILabel>().text = "50";
                    m_Gem_Obj.SetActive(true);
                    break;
            case 2: m_InfoLabel.GetComponent<UILabel>().text = "金币+50000";
                    m_PriceLabel.GetComponent<UILabel>().text = "100";
                    m_Gem_Obj.SetActive(true);
                    break;
            case 3:
                    {
                        // Gem packs come from the pay list. The shown amount is gem plus dona, so
                        // gem 60 and dona 6 shows +66, and the price field is divided by 100
                        // before display. With no entry for the id, the element stays blank with
                        // both icons hidden.
                        RMBGoodsCtx rmbGoodsCtx = QuickBuyWindow.GetPayInfo(2);
                        if (rmbGoodsCtx != null)
                        {
                            m_InfoLabel.GetComponent<UILabel>().text = string.Format("宝石+{0}", rmbGoodsCtx.gem + rmbGoodsCtx.dona);
                            m_PriceLabel.GetComponent<UILabel>().text = string.Format("{0}", rmbGoodsCtx.price / 100);
                            m_RMB_Obj.SetActive(true);
                        }
                     }
                    break;
            case 4:
                    {
                        RMBGoodsCtx rmbGoodsCtx = QuickBuyWindow.GetPayInfo(3);
                        if (rmbGoodsCtx != null)
                        {
                            m_InfoLabel.GetComponent<UILabel>().text = string.Format("宝石+{0}", rmbGoodsCtx.gem + rmbGoodsCtx.dona);
                            m_PriceLabel.GetComponent<UILabel>().text = string.Format("{0}", rmbGoodsCtx.price / 100);
                            m_RMB_Obj.SetActive(true);
                        }
                    }
                    break;
            case 5:
                    {
                        RMBGoodsCtx rmbGoodsCtx = QuickBuyWindow.GetPayInfo(4);
                        if (rmbGoodsCtx != null)
                        {
                            m_InfoLabel.GetComponent<UILabel>().text = string.Format("宝石+{0}", rmbGoodsCtx.gem + rmbGoodsCtx.dona);
                            m_PriceLabel.GetComponent<UILabel>().text = string.Format("{0}", rmbGoodsCtx.price / 100);
                            m_RMB_Obj.SetActive(true);
                        }
                     }
                    break;
            case 6: m_InfoLabel.GetComponent<UILabel>().text = "体力+10";
                    m_PriceLabel.GetComponent<UILabel>().text = "10";
                    m_Gem_Obj.SetActive(true);
                    break;
            case 7: m_InfoLabel.GetComponent<UILabel>().text = "体力+20";
                    m_PriceLabel.GetComponent<UILabel>().text = "20";
                    m_Gem_Obj.SetActive(true);
                    break;
            case 8: m_InfoLabel.GetComponent<UILabel>().text = "体力+30";
                    m_PriceLabel.GetComponent<UILabel>().text = "30";
                    m_Gem_Obj.SetActive(true);
                    break;
            default: break;
        }
    }
}
