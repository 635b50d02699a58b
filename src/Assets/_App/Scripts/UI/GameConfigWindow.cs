/*
 * Runs the settings window with two on/off switches, sound and light. Each switch's state is
 * stored in PlayerPrefs as 0 for on and 1 for off. Start fills the labels from the language table.
 * RefreshUI shows the matching on or off marker each time the window is enabled. The toggle
 * methods flip the stored value, apply it, save it and refresh the markers.
 */
using UnityEngine;

public class GameConfigWindow : MonoBehaviour
{
    public GameObject m_Label_Title;
    public GameObject m_Label_Sound;
    public GameObject m_Label_Sound_On;
    public GameObject m_Label_Sound_Off;
    public GameObject m_Obj_Sound_On;
    public GameObject m_Obj_Sound_Off;

    public GameObject m_Label_Light;
    public GameObject m_Label_Light_On;
    public GameObject m_Label_Light_Off;
    public GameObject m_Obj_Light_On;
    public GameObject m_Obj_Light_Off;

    // Use this for initialization
    void Start ()
    {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50101);

        m_Label_Sound.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50102);
        m_Label_Sound_On.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50103);
        m_Label_Sound_Off.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50104);

        m_Label_Light.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50105);
        m_Label_Light_On.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50106);
        m_Label_Light_Off.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50107);
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void OnEnable()
    {
        RefreshUI();
    }

    void RefreshUI()
    {
        // Both markers are hidden first. A stored value other than 0 or 1 leaves neither marker
        // showing.
        m_Obj_Sound_On.SetActive(false);
        m_Obj_Sound_Off.SetActive(false);

        // GetInt returns 0 for a missing key, so on first launch sound shows as on.
        int nSoundValue = PlayerPrefs.GetInt("SoundKey");
        if(0 == nSoundValue)
        {
            m_Obj_Sound_On.SetActive(true);
        }
        else if(1 == nSoundValue)
        {
            m_Obj_Sound_Off.SetActive(true);
        }


        m_Obj_Light_On.SetActive(false);
        m_Obj_Light_Off.SetActive(false);

        int nLightValue = PlayerPrefs.GetInt("LightKey");
        if (0 == nLightValue)
        {
            m_Obj_Light_On.SetActive(true);
        }
        else if (1 == nLightValue)
        {
            m_Obj_Light_Off.SetActive(true);
        }
    }

    void Sound_On_Off()
    {
        // Only the toggle changes AudioListener.volume, so opening the window shows the stored
        // value without applying it. A value outside 0 and 1 is written back unchanged.
        int nOldValue = PlayerPrefs.GetInt("SoundKey");
        if (0 == nOldValue)
        {
            nOldValue = 1;
            AudioListener.volume = 0;
        }
        else if (1 == nOldValue)
        {
            nOldValue = 0;
            AudioListener.volume = 1;
        }

        PlayerPrefs.SetInt("SoundKey", nOldValue);
        PlayerPrefs.Save();

        RefreshUI();

    }

    public void Light_On_Off()
    {
        // The light state is applied through the GameSystemSettings component on the object tagged
        // GameData. If no such object is found, only the stored value changes.
        int nOldValue = PlayerPrefs.GetInt("LightKey");
        if (0 == nOldValue)
        {
            nOldValue = 1;

            GameObject objGameData = GameObject.FindWithTag("GameData");
            if(null != objGameData)
            {
                objGameData.GetComponent<GameSystemSettings>().OffSystemSet();
            }
        }
        else if (1 == nOldValue)
        {
            nOldValue = 0;
            GameObject objGameData = GameObject.FindWithTag("GameData");
            if (null != objGameData)
            {
                objGameData.GetComponent<GameSystemSettings>().OnSystemSet();
            }
        }

        PlayerPrefs.SetInt("LightKey", nOldValue);
        PlayerPrefs.Save();

        RefreshUI();
    }

    void Close()
    {
        // The window is deactivated before it is deleted through Base.
        Base.GetInit().GetWindow("Panel-GameConfigWindow").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-GameConfigWindow");
    }
}
