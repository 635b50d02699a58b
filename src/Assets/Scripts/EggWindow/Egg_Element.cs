/*
 * Drives one egg card in the lottery window. It shows the current draw price, forwards a click to
 * the Panel-Egg window as Egg_Click with m_nIndex, and draws whatever prize it is given. Reset
 * covers and clears the egg, and SetEggPrice stores the gem cost that SelectOne checks.
 * SetEggResult uncovers the egg and shows an icon and text for the prize type.
 */
using UnityEngine;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class Egg_Element : MonoBehaviour {

    public UILabel m_Label_Price;
    /// <summary>
    /// Gem cost for this egg, set by SetEggPrice; it is 0 until then, so any gem count passes the
    /// check.
    /// </summary>
    private int m_nEggPrice;

    /// <summary>
    /// Must match this egg's position in the window's egg list, because results are sent back by
    /// that index.
    /// </summary>
    public int m_nIndex;
    public GameObject m_Cover_Obj;

    public GameObject m_Label_Click;

    public GameObject m_Icon_Material;
    public GameObject m_Icon_Attire;
    public GameObject m_Icon_Money;
    public GameObject m_Icon_Gem;
    public GameObject m_NumLabel;

    private GameObject m_GameData;

    /// <summary>
    /// Set once the egg is opened, so further clicks are ignored until Reset.
    /// </summary>
    private bool m_bClick;

	void Start () 
	{
        m_Label_Click.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50495);
	}

    void Reset()
    {
        if (null == m_GameData)
        {
            m_GameData = GameObject.FindWithTag("GameData");
        }

        m_bClick = false;

        m_Cover_Obj.SetActive(true);
        m_Icon_Material.SetActive(false);
        m_Icon_Attire.SetActive(false);
        m_Icon_Money.SetActive(false);
        m_Icon_Gem.SetActive(false);
        m_NumLabel.GetComponent<UILabel>().text = string.Empty;

        // A fixed text shown until SetEggPrice replaces it with a number.
        m_Label_Price.text = "免费抽奖";
    }

    void SelectOne()
    {
        if (m_bClick) return;

        // The click flag is set only when the price is affordable, so a player short of gems can
        // click again later.
        if (PlayerHelper.InStance().GetGem() < m_nEggPrice)
        {
            Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // The cover is lifted before the server answers; the prize appears when the window
            // sends SetEggResult.
            m_Cover_Obj.SetActive(false);
            Base.GetInit().GetWindow("Panel-Egg").SendMessage("Egg_Click", m_nIndex, SendMessageOptions.DontRequireReceiver);
            m_bClick = true;
        }
    }

    void SetEggPrice(int nPrice)
    {
        m_nEggPrice = nPrice;
        m_Label_Price.text = m_nEggPrice.ToString();
        m_Label_Price.text += "宝石抽奖";
    }

    void SetEggResult(ItemDesc item)
    {
        if (null == m_GameData)
        {
            m_GameData = GameObject.FindWithTag("GameData");
        }

        m_Cover_Obj.SetActive(false);
        m_Icon_Material.SetActive(false);
        m_Icon_Attire.SetActive(false);
        m_Icon_Money.SetActive(false);
        m_Icon_Gem.SetActive(false);

        // Only one icon is turned back on; an item type not listed here leaves every icon hidden
        // and the count label unchanged.
        switch ((EGameItemType)item.type)
        {
            case EGameItemType.EITEM_TYPE_MONEY:
                m_Icon_Money.SetActive(true);
                m_NumLabel.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50496);
                m_NumLabel.GetComponent<UILabel>().text += string.Format("{0}", item.GetHLex());
                break;
            case EGameItemType.EITEM_TYPE_GEM:
                m_Icon_Gem.SetActive(true);
                m_NumLabel.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50497);
                m_NumLabel.GetComponent<UILabel>().text += string.Format("{0}", item.GetHLex());
                break;
            case EGameItemType.EITEM_TYPE_ATTIRE:
                if (null == m_GameData)
                {
                    m_GameData = GameObject.FindWithTag("GameData");
                }
                m_Icon_Attire.SetActive(true);
                // The texture is assigned when the download callback runs, which may be after this
                // method returns; the name text is set right away if the attire is found.
                DownloadManager.GetInit().LoadTexture(item.GetHLex(), (pic) =>
                {
                    m_Icon_Attire.GetComponent<UITexture>().mainTexture = pic;
                });

                var attire = AttireTleHelper.InStance().FindAttireTle(item.GetHLex());
                if (attire != null)
                {
                    // Label reads name*N, where N is the value from GetLLex().
                    m_NumLabel.GetComponent<UILabel>().text = string.Format("{0}*{1}", attire.strName, item.GetLLex());
                }
                break;
            case EGameItemType.EITEM_TYPE_MATERIAL:
                if (null == m_GameData)
                {
                    m_GameData = GameObject.FindWithTag("GameData");
                }
                m_Icon_Material.SetActive(true);
                DownloadManager.GetInit().LoadTexture(item.GetHLex(), (pic) =>
                {
                    m_Icon_Material.GetComponent<UITexture>().mainTexture = pic;
                });

                var material = MaterialTleHelper.InStance().FindMaterialTle(item.GetHLex());
                if (material != null)
                {
                    m_NumLabel.GetComponent<UILabel>().text = string.Format("{0}*{1}", material.strName, item.GetLLex());
                } 
                break;
            default:
                break;

        }
    }
}
