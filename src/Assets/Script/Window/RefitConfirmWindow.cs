/*
 * Shows a confirmation dialog for changing the shop floor or carpet. SetRefitData must come first:
 * it stores the ShopRefit and builds the info text. RefitConfirm closes the dialog, sends the
 * matching change request and resets the shop scene only after an OK reply. RefitCancel closes the
 * dialog and resets the shop scene at once.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class RefitConfirmWindow : MonoBehaviour
{
    public GameObject 						    m_InfoLabel;
    /// <summary>
    /// Set by SetRefitData and read by RefitConfirm, so it must be set before RefitConfirm runs.
    /// </summary>
    private ShopRefit 							m_Data; 
    //******************************************************************************
    void SetRefitData(ShopRefit data)
    {
        m_Data = data;
        string strInfo = string.Empty;
        // A non-zero floor id takes precedence over the carpet id. With both ids zero, the label
        // ends up empty and RefitConfirm only closes the dialog.
        if (m_Data.nFloorID != 0)
        {
            strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50630);
            strInfo += string.Format("{0}", m_Data.refitInfo.name);
            strInfo += "\n";
            strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50631);
            strInfo += string.Format("{0}", m_Data.refitInfo.money);
            strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50632);
        }
        else if (m_Data.nCarpetID != 0)
        {
            strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50633);
            strInfo += string.Format("{0}", m_Data.refitInfo.name);
            strInfo += "\n";
            strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50634);
            strInfo += string.Format("{0}", m_Data.refitInfo.money);
            strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50635);
        }
        m_InfoLabel.GetComponent<UILabel>().text = strInfo;
    }
    //******************************************************************************
    void RefitConfirm()
    {
        // The dialog closes before the request goes out, so a failed change shows its notice after
        // the dialog is already gone.
        SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);

        if (m_Data.nFloorID != 0)
        {
            Singleton<ShopAssistHelper>.InStance().OnAskChangeFloor(m_Data.nFloorID, delegate(JObject resp)
            {
                Int32 nFlag = (Int32)resp["result"];
                if (nFlag == (Int32)ROError.OK)
                {
                    // The shop scene is reset only on OK. On failure no reset message is sent, and
                    // only the notice appears.
                    Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    GameData.ShowNotice(nFlag);
                }

                UnityEngine.Debug.Log("换地板" + nFlag);
            });
        }
        else if(m_Data.nCarpetID != 0)
        {
            Singleton<ShopAssistHelper>.InStance().OnAskChangeCarpet(m_Data.nCarpetID, delegate(JObject resp)
            {
                Int32 nFlag = (Int32)resp["result"];
                if (nFlag == (Int32)ROError.OK)
                {
                    Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    GameData.ShowNotice(nFlag);
                }
                UnityEngine.Debug.Log("换地毯" + nFlag);
            });
        }
    }
    //******************************************************************************
    void RefitCancel()
    {
        SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);
        // Cancel sends the shop scene the same Reset message that a successful change sends.
        Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }
    //******************************************************************************
}
