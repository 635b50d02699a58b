/*
 * Shows the gifts of one reward tier and a claim button. SetData gives each element one gift and
 * disables the button's collider if the tier id is already in the pay-gift history. GetPrize
 * compares the stored payment with the tier threshold and shows a confirm window if it is too low.
 * Otherwise it asks the server and shows each returned item on result 2, or a notice for any other
 * result code.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Newtonsoft.Json.Linq;

public class SweetDay_Present : MonoBehaviour {

	public GameObject m_Label_GetPrize;
	public GameObject m_Button_GetPrize;

	private ValentinePayGift m_Data = new ValentinePayGift ();
	public List<GameObject> m_ElementList = new List<GameObject>();

	void Start () {
	
	}

	void Update () {
	
	}

	void SetData(ValentinePayGift data) {
		m_Data = data;

		// Elements beyond the gift count are hidden; each shown one receives a single ItemDesc.
		for (int k = 0; k < m_ElementList.Count; k++) {

			if(k >= m_Data.gift.Count){
				m_ElementList[k].SetActive(false);
			}else{
				m_ElementList[k].SetActive(true);
				m_ElementList[k].SendMessage("SetData", m_Data.gift[k], SendMessageOptions.DontRequireReceiver);
			}
		}

		if (ValentineHelper.InStance ().mPayGiftHistory.Contains (m_Data.id)) {
			m_Label_GetPrize.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50273);
			m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false; // 不可点击
		}else{
			m_Label_GetPrize.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50274);
			m_Button_GetPrize.GetComponent<BoxCollider>().enabled = true; // 可点击
		}
		// Deactivating and then reactivating the button re-runs its components' OnDisable and
		// OnEnable after the collider change.
		m_Button_GetPrize.SetActive (false);
		m_Button_GetPrize.SetActive (true);
	}
	
	void GetPrize() {

		// Both values use the same stored units, which the charge windows divide by 100 for
		// display.
		if (ValentineHelper.InStance ().mValentinePayRMB < m_Data.pay) {

			Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive (true);
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", LanguageHelper.InStance().FindLanguage(50275),SendMessageOptions.DontRequireReceiver);

			return;
		}
		
		ValentineHelper.InStance ().OnAskGetValentinePayGift (m_Data.id, (JObject resp) => {

            int res = int.Parse(resp["result"].ToString());

            if(res == 2)
            {
                // prize is parsed as an array of objects whose integer type and param fields
                // become one ItemDesc each.
                JArray jCtx = JArray.Parse(resp["prize"].ToString());

                for (int index = 0; index < jCtx.Count;index++ )
                {
                    GameData.ShowItemGet(new ItemDesc()
                    {
                        type = int.Parse(jCtx[index]["type"].ToString()),
                        param = int.Parse(jCtx[index]["param"].ToString()),
                    });
                }
            }
            else
            {
                // Any result other than 2 is passed on as a notice code.
                GameData.ShowNotice(res);
            }
		});
	}

	void Close() {
		Base.GetInit ().DeleteWindow ("Panel-SweetDay-Present");
	}
}
