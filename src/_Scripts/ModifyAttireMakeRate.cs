/*
 * Raises or lowers the attire making odds for the recipe stored in AttireMakeHelper, with m_bAdd
 * setting the direction. Nothing happens without a recipe. When ModifyMakeOdds refuses, the reason
 * is reported in this order: too little money opens the pay tip, odds at or below the recipe's
 * nLucky show a message ending in that percentage, and odds at 100 or more show another. Any other
 * refusal is silent.
 */
using UnityEngine;

public class ModifyAttireMakeRate : MonoBehaviour {
	public bool m_bAdd = true;

	void OnClick()
	{
		RecipeTle recipe = Singleton<RecipeHelper>.InStance().FindRecipe(Singleton<AttireMakeHelper>.InStance().mRecipeID);
		if (recipe == null)
		{
			return;
		}

		if(!Singleton<AttireMakeHelper>.InStance().ModifyMakeOdds(m_bAdd))
		{
			if (Singleton<PlayerHelper>.InStance().GetMoney() < Singleton<AttireMakeHelper>.InStance().mMakeMoney)
			{
				Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gold,  SendMessageOptions.DontRequireReceiver);
			}
			else if (Singleton<AttireMakeHelper>.InStance ().mMakeOdds <= recipe.nLucky)
			{
				Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50178) + recipe.nLucky + "%!",  SendMessageOptions.DontRequireReceiver);
     		}
			else if (Singleton<AttireMakeHelper>.InStance ().mMakeOdds >= 100)
			{
				Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50179),  SendMessageOptions.DontRequireReceiver);
			}
			else
			{

			}
		}
	}

}
