/*
 * Shows one purchase option in a row: the duration with a day suffix, and the price under the
 * label that matches the currency.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class BuyAttireBG_Element : MonoBehaviour 
{

	public UILabel				m_Label_Time;
		public GameObject		m_Label_Price_Gold;
	public GameObject		m_Label_Price_Gem;
	public UILabel				m_Label_Buy;

    private BuyAttireBG.AttireBgPrice m_Data;

    // Use this for initialization
    void Start()
    {
        m_Label_Buy.text = "购买";
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetData(BuyAttireBG.AttireBgPrice data)
    {
        m_Data = data;  

        // For example, nDays 30 shows "30天".
        m_Label_Time.text = string.Format("{0}", m_Data.nDays);
        m_Label_Time.text += "天";
        
        // Both price labels are hidden first, so a row reused for another currency does not keep
        // the old label visible. A type other than money or gem leaves both hidden.
        m_Label_Price_Gold.SetActive(false);
        m_Label_Price_Gem.SetActive(false);
        if (m_Data.ePriceType == EGameItemType.EITEM_TYPE_MONEY)
        {
            m_Label_Price_Gold.SetActive(true);            
            // The price objects must also carry a UILabel for their text.
            m_Label_Price_Gold.GetComponent<UILabel>().text = string.Format("{0}", m_Data.nPrice);
        }
        else if (m_Data.ePriceType == EGameItemType.EITEM_TYPE_GEM)
        {
            m_Label_Price_Gem.SetActive(true);            
            m_Label_Price_Gem.GetComponent<UILabel>().text = string.Format("{0}", m_Data.nPrice);
        }
    }

    void Buy()
	{         
	}
}
