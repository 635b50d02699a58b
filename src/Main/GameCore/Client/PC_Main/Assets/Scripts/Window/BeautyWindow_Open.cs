/*
 * Opens the beauty screen. It hides the girl and the change-clothing panel, shows and resets both
 * beauty panels, and advances the cover panel.
 */
using UnityEngine;

public class BeautyWindow_Open : MonoBehaviour
{
    public BeautyWindow_Open()
    {
    }

    void OnClick()
    {
        // Base is found here through the "UI" tag, while the rest of the method uses
        // Base.GetInit().
        GameObject uiPanel = GameObject.FindWithTag("UI");
        Base script = uiPanel.GetComponent<Base>();
        script.m_Girl.SetActive(false);

        Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);

		// Every clothing slot is set to 0, and only the eye, mouth and tattoo IDs come from
		// PlayerHelper, so the BG panel's Reset receives just the face choices.
		AvtData data = new AvtData();
		data.nHair_ID				= 0;
		data.nCoat_ID				= 0;
		data.nUpDress_ID			= 0;
		data.nDownDress_ID			= 0;
		data.nOnePieceDress_ID		= 0;
		data.nStocking_ID			= 0;
		data.nShoes_ID					= 0;
		data.nDeck_Head_ID				= 0;
		data.nDeck_Ear_ID				= 0;
		data.nDeck_Neck_ID				= 0;
		data.nDeck_Hand_ID				= 0;
		data.nDeck_Middle_ID			= 0;
		data.nDeck_Leg_ID				= 0;
		data.nDeck_Other_ID				= 0;
		data.nDeck_Bag_ID				= 0;
		data.nEye_ID						= PlayerHelper.InStance().mEyes;
		data.nMouth_ID					= PlayerHelper.InStance().mMouth;
		data.nTattoo_ID					= PlayerHelper.InStance().mAdorn;

        Base.GetInit().GetWindow("Panel-Beauty-BG").SetActive(true);
		Base.GetInit().GetWindow("Panel-Beauty-BG").SendMessage("Reset", data, SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetWindow("Panel-Beauty-BG").SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);


        Base.GetInit().GetWindow("Panel-Beauty-UI").SetActive(true);
        Base.GetInit().GetWindow("Panel-Beauty-UI").SendMessage("Reset", 
		0, SendMessageOptions.DontRequireReceiver);        
		Base.GetInit().GetWindow("Panel-Cover-ToBeauty").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }
}
