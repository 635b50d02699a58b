/*
 * When started, fills its label with the localized text found under ID 50367.
 */
using UnityEngine;

public class Beauty_Leave : MonoBehaviour
{
    public GameObject m_TextLabel;

    void Start()
    {
        m_TextLabel.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50367);
    }

    void Reset()
    {
    }
}
