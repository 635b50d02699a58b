/*
 * Sets the title label to localized string 50587 once, in Start.
 */
using UnityEngine;

public class MissionConfirmWindow : MonoBehaviour
{
    public GameObject m_Title_Label = null;

    void Start()
    {
        m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50587);
    }
}
