/*
 * Fail-tip window: Start fills the title and close labels from language ids, and Reset passes the
 * player's current mission point to every element through SendMessage("Reset"); FailTipCostWindow
 * calls this Reset after a purchase.
 */
using System.Collections.Generic;
using UnityEngine;

public class FailTipWindow : MonoBehaviour
{
    public GameObject m_Label_Title;
    public GameObject m_Label_Close;
    public List<GameObject> m_ElementList = new List<GameObject>();
    // Use this for initialization
    void Start()
    {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50099);
        m_Label_Close.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50100);
    }

    void Update()
    {
    }

    void Reset()
    {
        for (int i = 0; i < m_ElementList.Count; ++i )
        {
            m_ElementList[i].SendMessage("Reset", Singleton<PlayerHelper>.InStance().mPoint, SendMessageOptions.DontRequireReceiver);
        }
    }
}
