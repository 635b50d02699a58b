/*
 * Runs the present activity page. It dresses the model in m_Girl_Obj in a fixed set of outfit IDs
 * on enable. ToMall leaves the activity and world map and opens the mall on its present tab.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

public class HuoDong_Present : MonoBehaviour
{
    public GameObject m_Girl_Obj;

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
        ShowGirl();
    }

    void ToMall()
    {
        Base.GetInit().GetWindow("Panel-HuoDong").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-HuoDong");

        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-MallWindow").SetActive(true);
        // Unlike the cash recharge page, this opens the mall's present tab and sends no PayEvent.
        Base.GetInit().GetWindow("Panel-MallWindow").SendMessage("Reset", EUI_Type.Mall_Present, SendMessageOptions.DontRequireReceiver);
    }

    void ShowGirl()
    {
        List<int> listCloth = new List<int>();
        listCloth.Add(7101);
        listCloth.Add(1150);
        listCloth.Add(10038);
        listCloth.Add(6110);
        listCloth.Add(14049);
        AvtData curData = GameData.ConvertToAvtDataFromArray(listCloth);
        // The model is cleared, reset with the converted outfit list, then shown, in that order.
        m_Girl_Obj.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        m_Girl_Obj.SendMessage("Reset", curData, SendMessageOptions.DontRequireReceiver);
        m_Girl_Obj.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);
    }
}
