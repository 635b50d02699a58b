/*
 * Confirm dialog for leaving a 1v1 match. It closes the match windows and theme background,
 * reopens the entry screen and releases the loaded clothing asset bundles.
 */
using UnityEngine;

public class OneVsOne_Exit : MonoBehaviour
{
    //标题
    public GameObject m_Label_Title;

    // Use this for initialization
    void Start()
    {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50181);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Reset()
    {

    }

    void Confirm()
    {
        Base.GetInit().GetWindow("Panel-1v1-Exit").SetActive(false);
        Base.GetInit().GetWindow("Panel-1v1-Prize").SetActive(false);
        Base.GetInit().GetWindow("Panel-1v1-Play").SetActive(false);
        // The theme background is told to HideAll before it is deactivated.
        Base.GetInit().GetWindow("Panel-Theme-BG").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Theme-BG").SetActive(false);

        Base.GetInit().GetWindow("Panel-1v1-Entry").SetActive(true);
        Base.GetInit().GetWindow("Panel-1v1-Entry").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

        // Releases the clothing asset bundles through ClothingResManager after the screen has
        // switched back to the entry.
        ClothingResManager.GetInit().ClearAllAssetBundle(true);
    }
}
