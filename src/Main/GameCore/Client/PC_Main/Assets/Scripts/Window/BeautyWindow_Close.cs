/*
 * Closes the beauty screen. It hides and deletes both beauty panels, brings back the girl and the
 * change-clothing panel, then asks the server to store the chosen eyes, mouth and tattoo.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class BeautyWindow_Close : MonoBehaviour
{

    void OnClick()
    {
        Base.GetInit().GetWindow("Panel-Beauty-BG").SetActive(false);
        Base.GetInit().GetWindow("Panel-Beauty-UI").SetActive(false);

        Base.GetInit().DeleteWindow("Panel-Beauty-BG");
        Base.GetInit().DeleteWindow("Panel-Beauty-UI");

		Base.GetInit().m_Girl.SetActive(true);
		Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(true);
		Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("BackingOut", SendMessageOptions.DontRequireReceiver);

		//后台更新数据部分
		Base.GetInit().m_Girl.SendMessage("ShowFaceDetail", true, SendMessageOptions.DontRequireReceiver);
		BeautySalonHelper.InStance().OnAskChangeAvt(PlayerHelper.InStance().mEyes, PlayerHelper.InStance().mMouth, PlayerHelper.InStance().mAdorn,
			delegate(JObject resp)
			{            
				// The callback reads PlayerHelper again when the reply arrives, so GameData.m_Avt
				// gets the values current at that time, which may differ from those sent. Failure
				// codes go to ShowNotice.
				int result = (int)resp["result"];
				if (result == (int)Protocol.Success_Res)
				{
					GameData.m_Avt.nEye_ID					= PlayerHelper.InStance().mEyes;
					GameData.m_Avt.nMouth_ID				= PlayerHelper.InStance().mMouth;
					GameData.m_Avt.nTattoo_ID				= PlayerHelper.InStance().mAdorn;

				}
				else
				{
					GameData.ShowNotice(result);
				}
		});
    }
}
