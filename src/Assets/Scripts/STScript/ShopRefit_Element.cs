/*
 * Shows one refit offer, a floor or a carpet, as a text line. When the offer is chosen, it either
 * opens the gold pay tip or passes the offer to the confirm window and previews it in the shop
 * scene. SetRefitData must arrive by SendMessage before SelectOne, because both read the stored
 * m_Data. nFloorID is checked first and nCarpetID second, so an entry with both set is treated as
 * a floor. An entry with neither set shows an empty label and does nothing when selected.
 */
using UnityEngine;

public class ShopRefit_Element : MonoBehaviour
{
	#region UI模块
	
	public  GameObject m_InfoLabel;
	
	private GameObject m_UI;
	
	#endregion
	
	private ShopRefit m_Data = new ShopRefit();
	
	#region 事件函数
	
	private void SetRefitData(ShopRefit data)
	{
		m_Data  = data;
		// Built from three localized text fragments placed around the item's name and price;
		// floors and carpets use different fragment IDs but follow the same pattern.
		string strText = string.Empty;
		if (m_Data.nFloorID != 0)
		{
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50660);
			strText += string.Format("{0}", m_Data.refitInfo.name);
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50661);
			strText += string.Format("{0}", m_Data.refitInfo.money);
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50662);
		}
		else if (m_Data.nCarpetID != 0)
		{
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50663);
			strText += string.Format("{0}", m_Data.refitInfo.name);
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50664);
			strText += string.Format("{0}", m_Data.refitInfo.money);
			strText += Singleton<LanguageHelper>.InStance().FindLanguage(50665);
		}
		
		m_InfoLabel.GetComponent<UILabel>().text = strText;
	}
	
	private void SelectOne()
	{
		if(null == m_UI)
		{
			m_UI = GameObject.FindWithTag("UI");
		}
		
		if (m_Data.nFloorID != 0)
		{
			// Funds are checked before any window changes, so an unaffordable choice leaves the
			// refit panel open and only shows the gold pay tip.
			if (Singleton<PlayerHelper>.InStance().GetMoney() < m_Data.refitInfo.money)
			{
				Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gold, SendMessageOptions.DontRequireReceiver);
				return;
			}
			
			// The confirm window receives the data first, then the refit panel is hidden, and the
			// shop panel and scene are shown before the scene is told which floor to preview.
			Base.GetInit().GetWindow("Panel-ShopRefitConfirm").SetActive(true);
			Base.GetInit().GetWindow("Panel-ShopRefitConfirm").SendMessage("SetRefitData",m_Data,SendMessageOptions.DontRequireReceiver);
			Base.GetInit().GetWindow("Panel-ShopRefit").SetActive(false);	
			Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);
			Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
			Base.GetInit().GetScene("AinShop-Scene").SendMessage("SetFloor",m_Data.nFloorID,SendMessageOptions.DontRequireReceiver);
		}
		else if (m_Data.nCarpetID != 0)
		{
			if (Singleton<PlayerHelper>.InStance().GetMoney() < m_Data.refitInfo.money)
			{
				Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gold, SendMessageOptions.DontRequireReceiver);
				return;
			}
			
			Base.GetInit().GetWindow("Panel-ShopRefitConfirm").SetActive(true);
			Base.GetInit().GetWindow("Panel-ShopRefitConfirm").SendMessage("SetRefitData",m_Data,SendMessageOptions.DontRequireReceiver);
			Base.GetInit().GetWindow("Panel-ShopRefit").SetActive(false);	
			Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);
			Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
			Base.GetInit().GetScene("AinShop-Scene").SendMessage("SetCarpet",m_Data.nCarpetID,SendMessageOptions.DontRequireReceiver);
		}
	}
	#endregion
}
