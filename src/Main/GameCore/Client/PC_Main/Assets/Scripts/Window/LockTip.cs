/*
 * On click, shows the achievement tip window with text looked up by ID from LanguageHelper.
 */
using UnityEngine;

public class LockTip : MonoBehaviour {
    public LockTip()
    {
    }

	void OnClick ()
    {
		// Turning the window off and on again makes its OnDisable and OnEnable run again, even if
		// it was already open.
		Base.GetInit().GetWindow("Panel-AchieveTipWindow").SetActive(false);

		Base.GetInit().GetWindow("Panel-AchieveTipWindow").SetActive(true);
		string infotext = LanguageHelper.InStance().FindLanguage(50045);
		Base.GetInit().GetWindow("Panel-AchieveTipWindow").SendMessage("Reset", infotext, SendMessageOptions.DontRequireReceiver);

	}
}
