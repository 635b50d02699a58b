/*
 * Handles confirmation of a lost 1v1 match: it tears down the play, result and background windows,
 * reopens the entry screen and starts its failure cooldown.
 */
using UnityEngine;

public class OneVsOne_Fail : MonoBehaviour
{
    //标题
    public GameObject m_Label_Title;

    // Use this for initialization
    void Start()
    {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50182);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Fail_Confirm()
    {
        Base.GetInit().GetWindow("Panel-1v1-FailTip").SetActive(false);
        Base.GetInit().GetWindow("Panel-1v1-Play").SetActive(false);
        // Each background receives HideAll before it is deactivated.
        Base.GetInit().GetWindow("Panel-Theme-BG").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Theme-BG").SetActive(false);
        Base.GetInit().GetWindow("Panel-1v1-Result").SetActive(false);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SetActive(false);
        Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Other").SetActive(false);
        Base.GetInit().GetWindow("Panel-1v1-Entry").SetActive(true);
        Base.GetInit().GetWindow("Panel-1v1-Entry").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        // Setting OneVsOne_Entry's static start time to now makes its FailCD show the cooldown
        // overlay for the next ten seconds.
        OneVsOne_Entry.m_ftCD_Start_Time = Time.time;
    }
}
