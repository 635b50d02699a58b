/*
 * Handles the theme panel's buttons: closing back to the match entry window, asking the server for
 * competition themes, and opening the ranking panel. Theme_Join posts a request and, in the
 * response callback, turns the returned theme IDs into Base.m_Theme_ID_Cache, which
 * Base.GetOneTheme reads by progress index. The result code picks what comes next: a confirm or
 * star-cost window on success, a one-button cue for two known codes, and a generic notice for any
 * other code.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

public class AttireThemeWindow : MonoBehaviour
{
    private static Action<JObject> om;

    private void Reset()
    {

    }
    /// <summary>
    /// Swaps panels: hides this one, then shows and resets the match entry window.
    /// </summary>
    private void Close()
    {
        Base.GetInit().GetWindow("Panel-Attire-Theme").SetActive(false);

        Base.GetInit().GetWindow("Panel-MatchEntryWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-MatchEntryWindow").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);        
    }

    private void Theme_Join()
    {
        CSAskCompetitionTheme pCommand = new CSAskCompetitionTheme();
        UnityHttpHelper.InStance().Post(pCommand, 10000, (respctx) =>
        {
            int nResult = (int)respctx["result"];
            string strThemes = string.Empty;
            JArray pArrayTheme = JArray.Parse(respctx["themes"].ToString());
            for (int i = 0; i < pArrayTheme.Count; i++)
            {
                strThemes += pArrayTheme[i].ToString();
                strThemes += ",";
            }

            // Result 2 is the only branch that stores themes, and it replaces the shared cache as
            // a whole.
            if (nResult == 2) 
            {
                List<int> Cache = new List<int>();
                JArray pArray = JArray.Parse(respctx["themes"].ToString());
                for (int i = 0; i < pArray.Count; i++)
                {
                    // int.Parse throws if an entry is not a plain integer, which ends the callback
                    // before the cache is assigned.
                    int nID = int.Parse(pArray[i].ToString());
                    Cache.Add(nID);
                }
                // An empty list is still stored, but a confirm message is shown and the star-cost
                // window is not opened.
                Base.GetInit().m_Theme_ID_Cache = Cache;
                //请求主题成功
                if (Cache.Count == 0)
                {
                    //当前葵无形象
                    Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
                    Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50363), SendMessageOptions.DontRequireReceiver);
                    return;
                }
                else
                {
                    //显示确认
                    Base.GetInit().GetWindow("Panel-StarCostWindow").SetActive(true);
                    Base.GetInit().GetWindow("Panel-StarCostWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                }
                
            }
            else if (nResult == 12) 
            {
                //扫码者没有角色
                CueWindow.GetInit().Open(Singleton<LanguageHelper>.InStance().FindLanguage(50364),
                        E_CueType.OneButton, null, null);
            }
            else if (nResult == 19) 
            {
                //巡游人数已满
                CueWindow.GetInit().Open(Singleton<LanguageHelper>.InStance().FindLanguage(50365),
                          E_CueType.OneButton, null, null);
            }
            else 
            {
                //请求主题失败
                GameData.ShowNotice(nResult);
            }            
        });
    }

    /// <summary>
    /// Swaps this panel for Panel-Theme-Taxis and resets it.
    /// </summary>
    private void GetTaxis()
    {
        Base.GetInit().GetWindow("Panel-Attire-Theme").SetActive(false);

        Base.GetInit().GetWindow("Panel-Theme-Taxis").SetActive(true);
        Base.GetInit().GetWindow("Panel-Theme-Taxis").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

}
