/*
 * Switches between the attire display panel and the clothing screens. Close returns to the match
 * entry window, and Display_Join opens the clothing changer in Display mode with a stripped
 * avatar.
 */
using UnityEngine;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class DisplayWindow : MonoBehaviour {

    void Reset()
    {
    }

    void Close()
    {
        // Hides this panel, then shows and resets the match entry window; objects without Reset
        // ignore the message.
        Base.GetInit().GetWindow("Panel-Attire-Display").SetActive(false);
        Base.GetInit().GetWindow("Panel-MatchEntryWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-MatchEntryWindow").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
    }

    void Display_Join()
    {
        // The type is fixed to Display, so the switch hides the display panel and the clothing
        // window is reset in Display mode.
        EUI_Type nUIType = EUI_Type.Display;
        switch (nUIType)
        {
            case EUI_Type.Beauty:
                Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(false);
                break;
            case EUI_Type.Display:
                Base.GetInit().GetWindow("Panel-Attire-Display").SetActive(false);
                break;
        }
        Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(true);
        Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("Reset", nUIType, SendMessageOptions.DontRequireReceiver);
        // Every clothing and accessory slot is zero, while eyes, mouth and tattoo come from the
        // player's current face.
        AvtData avtData = new AvtData();
        avtData.nHair_ID = 0;
        avtData.nCoat_ID = 0;
        avtData.nUpDress_ID = 0;
        avtData.nDownDress_ID = 0;
        avtData.nOnePieceDress_ID = 0;
        avtData.nStocking_ID = 0;
        avtData.nShoes_ID = 0;
        avtData.nDeck_Head_ID = 0;
        avtData.nDeck_Ear_ID = 0;
        avtData.nDeck_Neck_ID = 0;
        avtData.nDeck_Hand_ID = 0;
        avtData.nDeck_Middle_ID = 0;
        avtData.nDeck_Leg_ID = 0;
        avtData.nDeck_Other_ID = 0;
        avtData.nDeck_Bag_ID = 0;
        avtData.nEye_ID = PlayerHelper.InStance().mEyes;
        avtData.nMouth_ID = PlayerHelper.InStance().mMouth;
        avtData.nTattoo_ID = PlayerHelper.InStance().mAdorn;
        Base.GetInit().m_Girl.SetActive(true);
        Base.GetInit().m_Girl.SendMessage("Reset", avtData, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Change_BG_1v1_Play", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);
    }
}
