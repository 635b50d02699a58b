/*
 * Dialog in the 1v1 flow whose title comes from the language table and whose Confirm moves on to
 * the prize window.
 */
using UnityEngine;

public class OneVsOne_Continue : MonoBehaviour
{
    //标题
    public GameObject m_Label_Title;

	// Use this for initialization
	void Start () {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50180);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Confirm()
    {
        // Closes the continue, prize tip and result windows, clears and hides both PK backgrounds,
        // then opens and resets the prize window.
        Base.GetInit().GetWindow("Panel-1v1-Continue").SetActive(false);
        Base.GetInit().GetWindow("Panel-1v1-PrizeTip").SetActive(false);
        Base.GetInit().GetWindow("Panel-1v1-Result").SetActive(false);
        // HideAll is sent while each background is still active, before it is switched off.
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SetActive(false);
        Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Other").SetActive(false);
        Base.GetInit().GetWindow("Panel-1v1-Prize").SetActive(true);
        Base.GetInit().GetWindow("Panel-1v1-Prize").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }
}
