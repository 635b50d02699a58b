/*
 * Shows the daily exchange details. Start fills the four fixed labels from the language table, and
 * every enable refills the required-item and prize slots from DailyExchangeHelper.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

public class ExchangeDetailWindow : MonoBehaviour
{

    public GameObject m_TitleLabel;

    public List<GameObject> m_Require_List = new List<GameObject>();
    public List<GameObject> m_Prize_List = new List<GameObject>();

    public GameObject m_CloseLabel;

    public GameObject m_TextLabel_0;
    public GameObject m_TextLabel_1;

    // Use this for initialization
    void Start()
    {
        m_TitleLabel.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50505);
        m_CloseLabel.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50506);

        m_TextLabel_0.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50507);
        m_TextLabel_1.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50508);
    }

    void OnEnable()
    {
        // Slots beyond the count of mExchangeTheme are hidden, and each shown slot receives its
        // attire ID through SetAttireID. For example, with 5 slots and 3 theme items, slots 0–2
        // are shown and slots 3–4 are hidden.
        for (int i = 0; i < m_Prize_List.Count; i++)
        {
            if (i >= Singleton<DailyExchangeHelper>.InStance().mExchangeTheme.Count)
            {
                m_Prize_List[i].SetActive(false);
            }
            else
            {
                m_Prize_List[i].SetActive(true);
                m_Prize_List[i].SendMessage("SetAttireID", Singleton<DailyExchangeHelper>.InStance().mExchangeTheme[i], SendMessageOptions.DontRequireReceiver);
            }
        }

        // Required slots follow the same rule with mExchangeNeed. Both lists are rebuilt on every
        // enable, so reopening the window after the helper's data changes shows the new items.
        for (int i = 0; i < m_Require_List.Count; i++)
        {
            if (i >= Singleton<DailyExchangeHelper>.InStance().mExchangeNeed.Count)
            {
                m_Require_List[i].SetActive(false);
            }
            else
            {
                m_Require_List[i].SetActive(true);
                m_Require_List[i].SendMessage("SetAttireID", Singleton<DailyExchangeHelper>.InStance().mExchangeNeed[i], SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
