/*
 * Confirms a paid refresh of the 1v1 prizes for a fixed 10 gems. Reset writes the price into the
 * info label. Cost_Confirm opens the gem pay tip when the player has fewer than 10; otherwise it
 * requests the refresh and, on a code-2 reply, tells the prize window to redraw.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;

public class OneVsOne_RefreshCost : MonoBehaviour
{
    public GameObject m_Info_Label;

    #region 引擎事件
    void Start()
    {

    }

    void Update()
    {

    }
    #endregion
    #region 静态事件处理
    void Reset()
    {
        string strTemp = string.Empty;
        strTemp += LanguageHelper.InStance().FindLanguage(50198);
        // The price is the literal 10 here and in Cost_Confirm, so both must change together.
        strTemp += string.Format("{0}", 10);
        strTemp += LanguageHelper.InStance().FindLanguage(50199);
        m_Info_Label.GetComponent<UILabel>().text = strTemp;
    }
    void Cost_Confirm()
    {
        if (PlayerHelper.InStance().GetGem() < 10)
        {
            Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);

            HeartArenaHelper.InStance().OnAskUpdateHeartPrize(
                (JObject resp) =>
                {
                    int nTemp = (int)resp["result"];
                    if (2 == nTemp)
                    {
                        // Resending Reset makes the prize window reload its prize lists into its
                        // elements and record statistic event 68.
                        Base.GetInit().GetWindow("Panel-1v1-Prize").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                        StatAgent.onEvent(68.ToString());
                    }
                    else
                    {
                        GameData.ShowNotice(nTemp);
                    }
                }
            );
        }
    }
    #endregion
}
