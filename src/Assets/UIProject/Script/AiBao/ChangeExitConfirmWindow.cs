/*
 * Closes the clothing-change screen after the player confirms leaving it, and returns to the
 * screen that opened it. Reset records which screen that was. Exit_Confirm shows a loading overlay
 * and schedules ToClose, which clears the worn outfit and the clothing asset bundles. ToClose then
 * activates and resets the screen chosen by m_eType, and deletes or hides the change-clothing
 * panels. Finally it hides this confirm window.
 */
using UnityEngine;
using System.Runtime.InteropServices; //dll import

public class ChangeExitConfirmWindow : MonoBehaviour 
{
	// Use this for initialization
    public GameObject m_Title_Label;
    /// <summary>
    /// The screen to return to on exit. It is set only by Reset and read only by the switch in
    /// ToClose.
    /// </summary>
    private EUI_Type m_eType;
	void Start () 
    {
        // The title is set once in Start, so a language change while this object stays alive does
        // not update it.
        m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage((int)eLanguage.UI_CHANGEEXIT_TITLE);
	}
	
	/// <summary>
	/// Private, so other objects reach it only through Unity messages such as SendMessage("Reset",
	/// type). It must run before the player confirms, or ToClose switches on whatever value m_eType
	/// already holds.
	/// </summary>
	private void Reset(EUI_Type eType)
    {
        m_eType = eType;
        
    }
    /// <summary>
    /// Opens the loading overlay first and runs the teardown 1.45 s later through Invoke. The
    /// string "ToClose" must match the method name exactly, because Invoke finds the method by
    /// name.
    /// </summary>
    private void Exit_Confirm()
    {
		SmallLoading.GetInit().Open( 5.0f, true );
        Invoke("ToClose", 1.45f);
    }
    private void ToClose()
    {
        // Resets avatar parts 0 through 15 to 0 by casting each index to EAvtPart. The outfit is
        // therefore emptied before the bundles that back it are released on the next call.
        for (int i = 0; i < 16; i++)
        {
            GameData.ModifyAvtInfo((AttireTle.EAvtPart)i, 0);
        }
        ClothingResManager.GetInit().ClearAllAssetBundle(true);
        switch (m_eType)
        {
            // The free-change and mission-change branches both go back to the world map and
            // trigger ChangeLevel. Neither branch closes the loading overlay here.
            case EUI_Type.FreeChange:
                Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().m_Girl.SetActive(false);
                Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);
                Base.GetInit().DeleteWindow("Panel-ChangeClothing");
                break;
            case EUI_Type.MissionChange:
                Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().m_Girl.SetActive(false);
                Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);
                Base.GetInit().DeleteWindow("Panel-ChangeClothing");
                // Only the mission path reports a failed level, using the player's current mPoint
                // as the level key.
                StatAgent.failLevel(Singleton<PlayerHelper>.InStance().mPoint.ToString());
                break;
            case EUI_Type.Beauty:
                Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(true);
                Base.GetInit().GetWindow("Panel-Attire-Beauty").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().m_Girl.SetActive(false);
                Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);
                Base.GetInit().DeleteWindow("Panel-ChangeClothing");
				SmallLoading.GetInit().Close( E_CloseType.All );
                break;
            case EUI_Type.Display:
                Base.GetInit().GetWindow("Panel-Attire-Display").SetActive(true);
                Base.GetInit().GetWindow("Panel-Attire-Display").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().m_Girl.SetActive(false);
                Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);
                Base.GetInit().DeleteWindow("Panel-ChangeClothing");
				SmallLoading.GetInit().Close( E_CloseType.All );
                break;
            // The theme branch hides the theme background and UI panels. Unlike the other
            // branches, it neither touches m_Girl nor deletes Panel-ChangeClothing.
            case EUI_Type.Theme:
                
                Base.GetInit().GetWindow("Panel-Attire-Theme").SetActive(true);
                Base.GetInit().GetWindow("Panel-Attire-Theme").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().GetWindow("Panel-Theme-BG").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().GetWindow("Panel-Theme-BG").SetActive(false);
                Base.GetInit().GetWindow("Panel-Theme-UI").SetActive(false);
				SmallLoading.GetInit().Close( E_CloseType.All );
                break;
            case EUI_Type.PK:
                Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);
                Base.GetInit().GetWindow("Panel-AinShop").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
                Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
                Base.GetInit().m_Girl.SetActive(false);
                Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);
                Base.GetInit().DeleteWindow("Panel-ChangeClothing");
                // After the shop window and shop scene are restored, the PK branch also advances
                // the set-attire cover.
                Base.GetInit().GetWindow("Panel-Cover-SetAttire").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver); 
					SmallLoading.GetInit().Close( E_CloseType.All );
                break;
            // An unmatched type does no screen switch. The outfit and bundles are still cleared,
            // and the window still hides below.
            default:
                break;
        }
        gameObject.SetActive(false);
    }
}
