/*
 * Tells the player a resource is short and, on confirm, opens the quick buy window for it. Reset
 * stores the type, which is gold, gem or power, and sets the matching text. Confirm reads that
 * stored type to pick the quick buy mode, so Reset must run first, and gold is the default.
 */
using UnityEngine;
using Newtonsoft.Json;

public class PayTipWindow : MonoBehaviour
{
	public GameObject			m_Label_Info;

	private EUI_Type			m_eType = EUI_Type.PayTip_Gold;

	private void Reset(EUI_Type eType)
	{
		m_eType = eType;

		// Cleared first, so any other type leaves the text empty.
		m_Label_Info.GetComponent<UILabel>().text = string.Empty;
		switch (m_eType)
		{
			case EUI_Type.PayTip_Gold:
				m_Label_Info.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50224);
				break;
			case EUI_Type.PayTip_Gem:
				m_Label_Info.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50225);
				break;
			case EUI_Type.PayTip_Power:
				m_Label_Info.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50226);
				break;
		}
	}

	private void Confirm()
	{
		// The close animation runs after every branch, including a type matching none of the
		// three.
		switch(m_eType)
		{
			// 购买金币
			case EUI_Type.PayTip_Gold:
				// The window is switched off and on so its enable handling runs again even if it
				// was already open, then it is reset with the matching quick buy type.
				Base.GetInit().GetWindow("Panel-QuickBuyWindow").SetActive(false);
				Base.GetInit().GetWindow("Panel-QuickBuyWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-QuickBuyWindow").SendMessage("Reset", EUI_Type.QuickBuy_Gold, SendMessageOptions.DontRequireReceiver);
				break;
			// 购买宝石
			case EUI_Type.PayTip_Gem:
				Base.GetInit().GetWindow("Panel-QuickBuyWindow").SetActive(false);
				Base.GetInit().GetWindow("Panel-QuickBuyWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-QuickBuyWindow").SendMessage("Reset", EUI_Type.QuickBuy_Gem, SendMessageOptions.DontRequireReceiver);
				break;
			// 购买体力
			case EUI_Type.PayTip_Power:
				Base.GetInit().GetWindow("Panel-QuickBuyWindow").SetActive(false);
				Base.GetInit().GetWindow("Panel-QuickBuyWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-QuickBuyWindow").SendMessage("Reset", EUI_Type.QuickBuy_Power, SendMessageOptions.DontRequireReceiver);
				break;
		}
		// 执行关闭窗口动画
		SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);
	}
}
