/*
 * Fills a list of purchase-option rows from three hard-coded prices each time the panel is
 * enabled, and can remove the panel by its window name.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


public class BuyAttireBG : MonoBehaviour {
	public List<GameObject> m_ElementList = new List<GameObject>();

    /// <summary>
    /// One purchase option; the currency in ePriceType decides which price label the row shows, and
    /// nDays is the duration shown to the player.
    /// </summary>
    public struct AttireBgPrice
    {
		public int nBG_ID;
        public int nPriceIndex;
        public EGameItemType ePriceType;
        public int nPrice;
        public int nDays;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        // Rebuilt on every OnEnable, so the rows show these values each time the panel opens.
        List<AttireBgPrice> m_PriceList = new List<AttireBgPrice>();

        AttireBgPrice firstData = new AttireBgPrice();
		firstData.nBG_ID = 1;
        firstData.nPriceIndex = 0;
        firstData.ePriceType = EGameItemType.EITEM_TYPE_MONEY;
        firstData.nPrice = 1000;
        firstData.nDays = 7;

        AttireBgPrice secondData = new AttireBgPrice();
		secondData.nBG_ID = 2;
        secondData.nPriceIndex = 1;
        secondData.ePriceType = EGameItemType.EITEM_TYPE_MONEY;
        secondData.nPrice = 2000;
        secondData.nDays = 30;

        AttireBgPrice thirdData = new AttireBgPrice();
		thirdData.nBG_ID = 3;
        thirdData.nPriceIndex = 2;
        thirdData.ePriceType = EGameItemType.EITEM_TYPE_GEM;
        thirdData.nPrice = 200;
        thirdData.nDays = 180;

        m_PriceList.Add(firstData);
        m_PriceList.Add(secondData);
        m_PriceList.Add(thirdData);

        // Rows beyond the three prices are hidden. With five rows the last two are turned off;
        // with two rows the third price is not shown.
        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            if (i >= m_PriceList.Count)
            {
                m_ElementList[i].SetActive(false);
                continue;
            }

            m_ElementList[i].SetActive(true);
            // Each row must carry a BuyAttireBG_Element; otherwise GetComponent returns null.
            m_ElementList[i].GetComponent<BuyAttireBG_Element>().SetData(m_PriceList[i]);      
        }
    }
    
    private void Close()
    {
        Base.GetInit().DeleteWindow("Panel-BuyAttireBG");
    }
}
