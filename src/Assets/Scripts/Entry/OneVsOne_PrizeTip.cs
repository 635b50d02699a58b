/*
 * Handles the prize tip window. Continue_Play opens the continue window, and GetPrize claims the
 * arena prize. On a code-2 reply, it shows the gems and the clothing item received, closes the
 * result and both PK backgrounds, and returns to the 1v1 entry window; any other code shows a
 * notice.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;

public class OneVsOne_PrizeTip : MonoBehaviour
{
    public GameObject m_Label_Title;

    #region 引擎事件
    void Start()
    {
        m_Label_Title.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50197);
    }

    void Update()
    {

    }
    #endregion

    #region 公开
    void Continue_Play()
    {
        Base.GetInit().GetWindow("Panel-1v1-Continue").SetActive(true);
        Base.GetInit().GetWindow("Panel-1v1-Continue").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }
    void GetPrize()
    {
        // Sends ScaleEnd to this object's own components before the request goes out.
        SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);

        HeartArenaHelper.InStance().OnAskHeartArenaPrize(
            (JObject resp) =>
            {
                int nTemp = (int)resp["result"];
                Debug.Log("1v1 领奖" + nTemp);
                if (2 == nTemp)
                {
                    // gems is an amount and cloth is an attire id; they go to FillParam as (gems,
                    // 0) and (cloth, 1).
                    int gems = (int)resp["gems"];
                    int cloth = (int)resp["cloth"];

                    ItemDesc item = new ItemDesc();
                    item.type = (int)EGameItemType.EITEM_TYPE_GEM;
                    item.FillParam(gems, 0);
                    GameData.ShowItemGet(item);

                    ItemDesc desc = new ItemDesc();
                    desc.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                    desc.FillParam(cloth, 1);
                    GameData.ShowItemGet(desc);

                    #region UI
                    // Closes the result panel and both PK backgrounds, clearing each with HideAll
                    // before deactivating it, then reopens and resets the entry window.
                    Base.GetInit().GetWindow("Panel-1v1-Result").SetActive(false);

                    Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
                    Base.GetInit().GetWindow("Panel-PK-BG-Ain").SetActive(false);

                    Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
                    Base.GetInit().GetWindow("Panel-PK-BG-Other").SetActive(false);

                    Base.GetInit().GetWindow("Panel-1v1-Entry").SetActive(true);
                    Base.GetInit().GetWindow("Panel-1v1-Entry").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                    #endregion
                }
                else
                {
                    GameData.ShowNotice(nTemp);
                }
            }
        );
    }
    #endregion
}
