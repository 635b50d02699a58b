/*
 * Shows one suit exchange slot. The window sends it an AiresPrize through SetData, which clears
 * the slot, looks the suit up by its cloth id, and fills in name, level marker, icon, material
 * cost and the exchange button state. ToExchange sends the prize id to AiresHelper; on success it
 * shows the gained suit and asks the window to refresh, and the refresh calls SetData again on
 * every slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class Constellation_Element : MonoBehaviour
{
    public GameObject m_Icon_Attire;
    public GameObject m_Label_Name;
    public GameObject m_Label_Cost;
    public GameObject m_Label_Exchange;
    public GameObject m_Button_Exchange;

    AiresPrize m_Data = new AiresPrize();

    public List<GameObject> m_Lv_List = new List<GameObject>();

    string m_strNormal = "[AC6546]";
    string m_strBlue = "[3CACA2]";
    string m_strEnd = "[-]";

    void Start () {
     
    }
	
	void Update () {
	  
	}

    void SetData(AiresPrize data)
    {
        m_Data = data;

        for (int i = 0; i < m_Lv_List.Count; ++i)
        {
            m_Lv_List[i].SetActive(false);
        }

        // Everything is cleared first so a slot reused for another prize, or one whose suit lookup
        // fails, keeps no stale name, icon or cost.
        m_Icon_Attire.GetComponent<UITexture>().mainTexture = null;
        m_Icon_Attire.SetActive(false);

        m_Label_Name.GetComponent<UILabel>().text = string.Empty;
        m_Label_Cost.GetComponent<UILabel>().text = string.Empty;
        m_Label_Exchange.GetComponent<UILabel>().text = "兑换";

        AttireTle langle = Singleton<AttireTleHelper>.InStance().FindAttireTle(m_Data.cloth);
        if (langle != null)
        {
            m_Label_Name.GetComponent<UILabel>().text = string.Format("{0}", langle.strName);
            for (int i = 0; i < m_Lv_List.Count; ++i)
            {
                // Level markers are 1-based: nLv 3 lights only m_Lv_List[2], and an nLv of 0 or
                // above the list size lights none.
                if (i+1 == langle.nLv)
                {
                    m_Lv_List[i].SetActive(true);
                }
                else
                {
                    m_Lv_List[i].SetActive(false);
                }
            }

            m_Icon_Attire.SetActive(true);
            // The icon is set when the texture callback runs, not during SetData itself.
            DownloadManager.GetInit().LoadTexture(langle.nItemID,
            delegate (Texture pic)
            {
                m_Icon_Attire.GetComponent<UITexture>().mainTexture = pic;
            });
            // The cost label is built only when the material table has the light material;
            // otherwise it stays empty.
            MaterialTle mt = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(Game.ConstellationLightID);
            if (mt != null)
            {
                string strMaterialInfo = string.Empty;
                strMaterialInfo += m_strNormal;
                strMaterialInfo += mt.strName;
                strMaterialInfo += m_strEnd;
                strMaterialInfo += m_strBlue;
                strMaterialInfo += m_Data.cost;
                strMaterialInfo += m_strEnd;
                strMaterialInfo += m_strNormal;
                strMaterialInfo += "个";
                strMaterialInfo += m_strEnd;

                m_Label_Cost.GetComponent<UILabel>().text = strMaterialInfo;
            }

            // A prize id already in the exchange history disables the button's collider so it
            // cannot be clicked again.
            if (Singleton<AiresHelper>.InStance().mAiresExchangeHistory.Contains(m_Data.id))
            {
                m_Label_Exchange.GetComponent<UILabel>().text = "已兑换";
                m_Button_Exchange.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                m_Label_Exchange.GetComponent<UILabel>().text = "兑换";
                m_Button_Exchange.GetComponent<BoxCollider>().enabled = true;
            }
        }
        else
        {
            // No suit data: the button stays visible but cannot be clicked.
            m_Button_Exchange.GetComponent<BoxCollider>().enabled = false;
        }
        // Turning the button off and on makes its OnDisable and OnEnable handlers run after the
        // collider state has changed.
        m_Button_Exchange.SetActive(false);
        m_Button_Exchange.SetActive(true);
    }

    void ToExchange()
    {
        Singleton<AiresHelper>.InStance().OnAskAiresExchange(m_Data.id,
        delegate (JObject resp)
        {
            int nRet = int.Parse(resp["result"].ToString());
            if (Game.SUCCESS == nRet)
            {
                // The gained suit shown is the cloth id from the reply, as one attire item of that
                // id.
                int nCloth = int.Parse(resp["cloth"].ToString());

                ItemDesc item_add = new ItemDesc();
                item_add.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                item_add.FillParam(nCloth, 1);
                GameData.ShowItemGet(item_add);

                // The refresh goes through the window so every slot and the owned-count labels are
                // redrawn from AiresHelper's current data.
                Base.GetInit().GetWindow("Panel-ConstellationWindow").SendMessage("RefreshElement", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                GameData.ShowNotice(nRet);
            }
        });
    }
}
