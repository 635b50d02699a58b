/*
 * Entry panel for suit achievements. Start sets the title and button labels. Close shows a loading
 * cover, and 1.45 s later ToWorldMap removes this panel and returns to the world map with a level
 * change. SuitAchieve_Entry_Return goes back to the achievement panel at once, without any loading
 * cover.
 */
using UnityEngine;

public class SuitAchieve_Entry : MonoBehaviour
{
    public GameObject m_Label_Title;
    public GameObject m_Label_ToNormal;

    void Start()
    {
        m_Label_Title.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50244);
        m_Label_ToNormal.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50245);
    }

    void Close()
    {
        SmallLoading.GetInit().Open(5.0f);
        Invoke("ToWorldMap", 1.45f);
    }

    void ToWorldMap()
    {
        Base.GetInit().GetWindow("Panel-SuitAchieve_Entry").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-SuitAchieve_Entry");
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        // ChangeLevel goes to the Base object itself, after the world map has been activated and
        // reset.
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }

    void SuitAchieve_Entry_Return()
    {
        Base.GetInit().GetWindow("Panel-SuitAchieve_Entry").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-SuitAchieve_Entry");
        Base.GetInit().GetWindow("Panel-Achievement").SetActive(true);
        Base.GetInit().GetWindow("Panel-Achievement").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }
}
