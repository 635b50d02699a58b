/*
 * Fills one exchange slot from a suit, attire and cost triple. SetData clears the slot, looks the
 * attire up, and then shows its name, level marker, icon, cost and whether it was already
 * exchanged. ToExchange asks the server to exchange that attire. On result 2 it shows the gained
 * attire and tells the suit panel to refresh without resetting its page.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class NewYear_Suit_Element : MonoBehaviour
{
    /// <summary>
    /// A value type, so each SetData call stores its own copy of the entry.
    /// </summary>
    public struct SpringSuitElement { 
        public int nSuit;
        public int nAttire;
        public int nCost;
    }; 
    private SpringSuitElement m_Data = new SpringSuitElement();
    public GameObject m_Icon_Attire;
    public GameObject m_Label_Name;
    public GameObject m_Label_Cost;
    public List<GameObject> m_Lv_List = new List<GameObject>();
    public GameObject m_Label_Exchange;
    public GameObject m_Button_Exchange;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void SetData(SpringSuitElement data) {
        m_Data = data;
        // Everything is cleared first, so a slot reused for an attire that cannot be found shows
        // nothing from its previous entry.
        for (int i = 0; i < m_Lv_List.Count; i++) {
            m_Lv_List[i].SetActive(false);
        }
        m_Icon_Attire.GetComponent<UITexture>().mainTexture = null;
        m_Icon_Attire.SetActive(false);
        m_Label_Name.GetComponent<UILabel>().text = string.Empty;
        m_Label_Cost.GetComponent<UILabel>().text = string.Empty;
        m_Label_Exchange.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50072);

        AttireTle ctx = AttireTleHelper.InStance().FindAttireTle(m_Data.nAttire);
        if (ctx != null) {
            m_Label_Name.GetComponent<UILabel>().text = string.Format("{0}", ctx.strName);
            for (int i = 0; i < m_Lv_List.Count; i++) {
                // Marker i is shown for level i + 1: level 3 shows only the third marker, and a
                // level of 0 or above the list size shows none.
                if ((i + 1) == ctx.nLv) {
                    m_Lv_List[i].SetActive(true);
                }
                else {
                    m_Lv_List[i].SetActive(false);
                }
            }
            m_Icon_Attire.SetActive(true);
            // The icon is set when the download callback runs, which can be after SetData has
            // returned.
            DownloadManager.GetInit().LoadTexture(ctx.nItemID, delegate(Texture pic) {
                m_Icon_Attire.GetComponent<UITexture>().mainTexture = pic;
            });

            m_Label_Cost.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50073);
            m_Label_Cost.GetComponent<UILabel>().text += string.Format("{0}", m_Data.nCost);
            m_Label_Cost.GetComponent<UILabel>().text += Singleton<LanguageHelper>.InStance().FindLanguage(50074);

            // Attires listed in mSpringExchanged get the other label and a disabled collider, so
            // they cannot be clicked again. An attire that cannot be found also has its collider
            // disabled.
            if (Singleton<SpringFestivalHelper>.InStance().mSpringExchanged.Contains(m_Data.nAttire)) {
                m_Label_Exchange.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50075);
                m_Button_Exchange.GetComponent<BoxCollider>().enabled = false;
            }
            else {
                m_Label_Exchange.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50076);
                m_Button_Exchange.GetComponent<BoxCollider>().enabled = true;
            }
        }
        else {
            m_Button_Exchange.GetComponent<BoxCollider>().enabled = false;
        }

        // Turning the button off and on runs OnDisable and then OnEnable on its components after
        // the collider change.
        m_Button_Exchange.SetActive(false);
        m_Button_Exchange.SetActive(true);
    }

    void ToExchange() {
        // Sends both the suit id and the attire id from the stored entry.
        Singleton<SpringFestivalHelper>.InStance().OnAskExchangeSpringPrize(m_Data.nSuit,m_Data.nAttire, delegate(JObject resp) {
            int result = int.Parse(resp["result"].ToString());
            if (result == 2){
                int nPrizeID = int.Parse(resp["prizeid"].ToString());
                
                ItemDesc itemDesc = new ItemDesc();
                itemDesc.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                // The prize id from the reply is shown as one attire.
                itemDesc.FillParam(nPrizeID, 1);
                GameData.ShowItemGet(itemDesc);

                // Passing false keeps the suit panel on its current page, and the rebuilt slots
                // pick up the new exchanged state.
                Base.GetInit().GetWindow("Panel-NewYear-Suit").SendMessage("RefreshElement", false, SendMessageOptions.DontRequireReceiver); 
            }
            else {
                GameData.ShowNotice(result);
            }
        });
    }
}
