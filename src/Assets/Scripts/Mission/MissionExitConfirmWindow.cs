/*
 * Confirmation panel for leaving a mission. Exit_Confirm opens the loading overlay and, 1.45 s
 * later, switches to the world map and tears down and deletes Panel-Mission. Cancel plays the end
 * animation and hides the panel after 0.5 s.
 */
using UnityEngine;

public class MissionExitConfirmWindow : MonoBehaviour
{
    public GameObject m_Scale_Obj = null;
    public GameObject m_Title_Label = null;

    void Start()
    {
        m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50588);
    }

    void Reset()
    {
    }

    void Exit_Confirm()
    {
        SmallLoading.GetInit().Open(5.0f, true);
        Invoke("ToWorldMap", 1.45f);
    }

    void ToWorldMap()
    {
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);

        // HideAll is sent before Panel-Mission is deactivated and deleted, so its background and
        // portraits are destroyed first.
        Base.GetInit().GetWindow("Panel-Mission").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetWindow("Panel-Mission").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-Mission");

        gameObject.SetActive(false);
    }

    void Cancel()
    {
        m_Scale_Obj.GetComponent<Animator>().Play("end");
        Invoke("CloseSelf", 0.5f);
    }

    void CloseSelf()
    {
        gameObject.SetActive(false);
    }
}
