/*
 * Confirmation dialog for buying a mission tip with gold or gems. Reset records which currency the
 * dialog is for and builds the prompt from language strings around the fixed cost. Confirm checks
 * the player's balance against that cost: too little opens the pay-tip window for that currency,
 * while enough sends a buy request for the current mission point, passing 1 for gold or 2 for
 * gems. Either way it then tells the fail-tip window to reset and sends ScaleEnd to itself.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class FailTipCostWindow : MonoBehaviour
{
    public GameObject m_Label_Info;

    /// <summary>
    /// Starts as FailTip_Free, for which Reset leaves the label empty and Confirm sends no request.
    /// </summary>
    EUI_Type m_eType = EUI_Type.FailTip_Free;

    /// <summary>
    /// The costs feed both the prompt text and the balance check, e.g. with 500 gold, a GetMoney()
    /// of 499 opens the pay window and 500 sends the request.
    /// </summary>
    int m_nCost_Gold = 500;
    int m_nCost_Gem = 8;

    void Reset(EUI_Type eType)
    {
        m_eType = eType;
        m_Label_Info.GetComponent<UILabel>().text = string.Empty;
        switch (m_eType)
        {
            case EUI_Type.FailTip_Gold:
                string InfoGold = string.Empty;
                InfoGold += Singleton<LanguageHelper>.InStance().FindLanguage(50091);
                InfoGold += string.Format("{0}", m_nCost_Gold);
                InfoGold += Singleton<LanguageHelper>.InStance().FindLanguage(50092);
                InfoGold += "\n";
                InfoGold += Singleton<LanguageHelper>.InStance().FindLanguage(50093);
                m_Label_Info.GetComponent<UILabel>().text = InfoGold;
                break;
            case EUI_Type.FailTip_Gem:
                string InfoGem = string.Empty;
                InfoGem += Singleton<LanguageHelper>.InStance().FindLanguage(50094);
                InfoGem += string.Format("{0}", m_nCost_Gem);
                InfoGem += Singleton<LanguageHelper>.InStance().FindLanguage(50095);
                InfoGem += "\n";
                InfoGem += Singleton<LanguageHelper>.InStance().FindLanguage(50096);
                m_Label_Info.GetComponent<UILabel>().text = InfoGem;
                break;
            default:
                break;
        }
    }

    void Confirm()
    {
        // Read once before the switch, so the request targets the mission point as it was when
        // Confirm ran.
        int point = Singleton<PlayerHelper>.InStance().mPoint; 
        switch (m_eType)
        {
            case EUI_Type.FailTip_Gold:
                if (Singleton<PlayerHelper>.InStance().GetMoney() < m_nCost_Gold)
                {
                    Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                    Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gold, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    Singleton<PlayerMissionHelper>.InStance().OnAskBuyMissionTip(point, 1,
                    delegate (JObject resp)
                    {
                        int nRet = (int)resp["result"];
                        // On success the fail-tip window is reset so it redraws; any other result
                        // shows the notice for that code.
                        if (Game.SUCCESS == nRet)
                        {
                            Base.GetInit().GetWindow("Panel-FailTipWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            GameData.ShowNotice(nRet);
                        }
                    });
                }
                break;
            case EUI_Type.FailTip_Gem:
                if (Singleton<PlayerHelper>.InStance().GetGem() < m_nCost_Gem)
                {
                    Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                    Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    Singleton<PlayerMissionHelper>.InStance().OnAskBuyMissionTip(point, 2,
                    delegate (JObject resp)
                    {
                        int nRet = (int)resp["result"];
                        if (Game.SUCCESS == nRet)
                        {
                            Base.GetInit().GetWindow("Panel-FailTipWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            GameData.ShowNotice(nRet);
                        }
                    });
                }
                break;
            default:
                break;
        }
        // This runs right after the request is sent, before its reply, so on success the fail-tip
        // window resets twice: here and again in the callback.
        Base.GetInit().GetWindow("Panel-FailTipWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);
    }
}
