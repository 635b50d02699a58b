/*
 * Redeem-code window: the player types a code into the entry label, and GetPrize posts it as a
 * CSAskUseDCode request. An empty entry instead opens the confirm window with a language message
 * and sends nothing. On success each returned prize is added to the player's items and announced;
 * any other result shows the notice for that code. Both outcomes are logged through StatAgent.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ExchangeCodeWindow : MonoBehaviour
{
    public GameObject m_Label_Title;
    public GameObject m_Label_Tip_0;
    public GameObject m_Label_Tip_1;
    public GameObject m_Label_GetPrize;
    public GameObject m_Label_Entry;
    // Use this for initialization
    void Start()
    {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50078);
        m_Label_Tip_0.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50079);
        m_Label_Tip_1.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50080);
        m_Label_GetPrize.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50081);
    }

    void Update()
    {
    }

    void OnEnable()
    {
        // The entry is cleared each time the window opens, so a code from the last visit is not
        // sent again.
        m_Label_Entry.GetComponent<UILabel>().text = string.Empty;
    }

    void GetPrize()
    {
        string strCode = m_Label_Entry.GetComponent<UILabel>().text;
        // Only an empty entry is rejected; a code made of spaces is still posted.
        if (strCode.Length == 0)
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50082), SendMessageOptions.DontRequireReceiver);
            return;
        }
        CSAskUseDCode use_dcode = new CSAskUseDCode();
        use_dcode.code = strCode;

        UnityHttpHelper.InStance().Post(use_dcode, 10000,
        delegate (JObject resp)
        {
            int nRet = (int)resp["result"];
            if (Game.SUCCESS == nRet)
            {
                StatAgent.onEvent(((int)EAnalyse._14_Exchange_Code).ToString());
                // prizes is parsed again from its string form; each entry must have type and param
                // parsable as ints, e.g. type 1 and param 20 become one ItemDesc with those two
                // values.
                JArray prizes = JArray.Parse(resp["prizes"].ToString());
                for (int i = 0; i < prizes.Count; ++i)
                {
                    ItemDesc prize = new ItemDesc();
                    prize.type = int.Parse(prizes[i]["type"].ToString());
                    prize.param = int.Parse(prizes[i]["param"].ToString());
                    // Items are added locally as well as shown, so the player's stored items
                    // change without a further request.
                    Singleton<PlayerHelper>.InStance().AddItem(prize);
                    GameData.ShowItemGet(prize);
                }
            }
            else
            {
                StatAgent.onEvent(((int)EAnalyse._15_Error_Exchange_Code).ToString());
                GameData.ShowNotice(nRet);
            }
        }
        );
    }

    void Close()
    {
        // Hides the window before deleting it, the same close order ConstellationWindow uses.
        Base.GetInit().GetWindow("Panel-ExchangeCodeWindow").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-ExchangeCodeWindow");
    }
}
