/*
 * Fills and maintains one depot row: name and owned count, a lock state tied to mission progress,
 * a pulsing new badge, either a price (discounted when a discount applies) or the item's origin,
 * and promotion countdowns. SetClothingData binds an item and, if the item has a promotion, starts
 * a once-per-second refresh of the promotion labels; OnDisable stops that refresh. ShowIcon loads
 * the icon after a quarter-second delay, and HideIcon cancels any pending load before releasing
 * the texture. A click sends the item to the depot window, and SetSelectSign highlights the row
 * whose item matches a given ID.
 */
using UnityEngine;

public class Clothing_Element : MonoBehaviour {

	public GameObject m_TimeLimit_Sign;
	public GameObject m_NumLimit_Sign;
	
	/// <summary>
	/// Null when the item has no promotion; ShowPromotionInfo then returns at once.
	/// </summary>
	private ClothProgmoCtx m_PromotionData;
	
	public UILabel m_Label_TimeLimit;
	public UILabel m_Label_NumLimit;
	
	private AttireTle m_Data = new AttireTle();
	
	public GameObject m_BG_0;
	public GameObject m_BG_1;
	public GameObject m_IconObj;
	public GameObject m_Label_Name_Num;
	public GameObject m_NewObj;
	
	public GameObject m_Unlock_Obj;
	public GameObject m_Info_Label;
	
	public GameObject m_Label_Origin;
	
	public GameObject m_Gold_Obj;
	public GameObject m_Gem_Obj;
	public GameObject m_Price_Label;
	
	public GameObject m_Label_PriceNow;
	public GameObject m_Label_PriceOld;
	
	UISprite newSpr;
	/// <summary>
	/// Direction of the badge's alpha change: -1 fades out, +1 fades in.
	/// </summary>
	int Tempval = -1;
	
	void Start () {
		// Cached so that Update does not fetch the sprite every frame.
		newSpr = m_NewObj.GetComponent<UISprite>();
	}
	
	void Update()
	{
		// Alpha moves by deltaTime per frame, so one fade from 1 to 0 takes about a second; the
		// direction flips at each limit.
		if(m_NewObj.activeSelf&&(bool)newSpr)
		{
			newSpr.alpha += Time.deltaTime*Tempval;
			
			if(newSpr.alpha<=0)
			{
				Tempval = 1;
			}
			
			if(newSpr.alpha>=1)
			{
				Tempval = -1;
			}
		}
	}
	
	
	void ShowIcon()
	{
		// HideIcon cancels this pending call, so an icon hidden within 0.25 s is never requested.
		Invoke ("LateShowIcon", 0.25f);
	}
	
	void LateShowIcon()
	{
		DownloadManager.GetInit().LoadTexture(m_Data.nItemID, (pic) => {
			m_IconObj.GetComponent<UITexture>().mainTexture = pic;
		});
	}
	
	void HideIcon()
	{
		CancelInvoke ("LateShowIcon");
		
		// The texture reference is dropped before the download manager unloads the texture for
		// this item ID.
		m_IconObj.GetComponent<UITexture>().mainTexture = null;
		DownloadManager.GetInit().UnLoadTexture (m_Data.nItemID);
	}
	
	/// <summary>
	/// Rebuilds both promotion texts. The text uses NGUI color tags, where [-] closes the previous
	/// color.
	/// </summary>
	void ShowPromotionInfo()
	{
		if( null == m_PromotionData ) {
			return;
		}
		
		string color1 = "[FD4527]";
		string color2 = "[943C3C]";
		string color3 = "[-]";
		
		string strTime = string.Empty;
		string strNum = string.Empty;
		
		// Seconds left until the promotion ends, measured against local time and floored at zero.
		int delta = (int)(m_PromotionData.end.Subtract( System.DateTime.Now )).TotalSeconds;
		if( delta < 0 ) {
			delta = 0;
		}
		
		strTime += color2;
		strTime += "剩余";
		strTime += color3;
		// Uses the largest unit that fits and truncates: 90000 s shows 1 day, 7200 s shows 2
		// hours, 3600 s (not more than an hour) shows 60 minutes, and 59 s shows 0 minutes.
		if( delta > (24*60*60) ) {
			strTime += color1;
			strTime += (delta/(24*60*60)).ToString();
			strTime += color3;
			strTime += color2;
			strTime += "天";
			strTime += color3;
		}
		else if( delta > (60*60) )
		{
			strTime += color1;
			strTime += (delta/(60*60)).ToString();
			strTime += color3;
			strTime += color2;
			strTime += "小时";
			strTime += color3;
		}
		else
		{
			strTime += color1;
			strTime += (delta/(60)).ToString();
			strTime += color3;
			strTime += color2;
			strTime += "分钟";
			strTime += color3;
		}
		
		strNum += color2;
		strNum += "剩余";
		strNum += color3;
		
		strNum += color1;
		strNum += m_PromotionData.num.ToString();
		strNum += color3;
		
		strNum += color2;
		strNum += "件";
		strNum += color3;
		
		// mod 1 shows the time sign and time text, and mod 2 the count sign and count text. mod 3
		// activates the count sign and fills both labels. Other values leave both signs hidden.
		switch( m_PromotionData.mod )
		{
		case 1:
			m_TimeLimit_Sign.SetActive( true );
			
			m_Label_TimeLimit.text = strTime;
			break;
		case 2:
			m_NumLimit_Sign.SetActive( true );
			
			m_Label_NumLimit.text = strNum;
			break;
		case 3:
			m_NumLimit_Sign.SetActive( true );
			m_Label_TimeLimit.text = strTime;
			m_Label_NumLimit.text = strNum;
			break;
		}
	}
	
	void OnDisable() 
	{ 
		// Stops the repeating promotion refresh while the row is inactive; a later SetClothingData
		// starts it again.
		CancelInvoke ("ShowPromotionInfo");
	}
	
	/// <summary>
	/// Labels and signs are cleared first, so a reused row shows nothing from its previous item.
	/// </summary>
	void SetClothingData(AttireTle data)
	{
		m_Data = data;
		
		m_Label_TimeLimit.text = string.Empty;
		m_Label_NumLimit.text = string.Empty;
		
		m_TimeLimit_Sign.SetActive( false );
		m_NumLimit_Sign.SetActive( false );
		
		m_PromotionData = Singleton<AttrireDepotHelper>.InStance().FindClothPromotionInfo( m_Data.nItemID );
		if( null == m_PromotionData ) {
			CancelInvoke ("ShowPromotionInfo");
		}
		else
		{
			// First refresh after one second, then one every second.
			InvokeRepeating ("ShowPromotionInfo", 1.0f, 1.0f);
		}
		
		AttireInst info = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(m_Data.nItemID);
		
		// Name, owned count and a language text, each in its own color.
		m_Label_Name_Num.GetComponent<UILabel>().text = string.Format ("{0}{1}{2} {3}{4}{5} {6}{7}{8}",
		                                                               "[3D2839]", m_Data.strName, "[-]",
		                                                               "[FF6D3B]", info.nNum, "[-]",
		                                                               "[3D2839]", Singleton<LanguageHelper>.InStance().FindLanguage(50428), "[-]");
		// The item is unlocked when its mission maps to a point above zero and not above the
		// player's maximum active point. Otherwise, including any mapped value of zero or less,
		// the lock overlay and unlock hint are shown.
		int nActive = GameData.MissionID_To_MissionPointID(m_Data.nMissionAcitve);
		if(nActive > 0 && nActive <= (int)Singleton<PlayerHelper>.InStance().nMaxActivePoint)
		{
			m_Unlock_Obj.SetActive (false);
            m_Info_Label.GetComponent<UILabel>().text = string.Empty;
			// The badge appears only for items that have not been clicked and carry the new flag.
			if (info.isClick == false)
			{
				if (info.nNewFlag == 1)
				{
					m_NewObj.SetActive (true);
				}else {
					m_NewObj.SetActive (false);
				}
			}else {
				m_NewObj.SetActive (false);
			}
		}else
		{
			m_Unlock_Obj.SetActive (true);
			string strTips = string.Empty;
			
            strTips += Singleton<LanguageHelper>.InStance().FindLanguage(50429);
			
			// The hint shows the raw mission value, not the mapped point.
			strTips += string.Format("{0}", m_Data.nMissionAcitve);
			
			strTips += Singleton<LanguageHelper>.InStance().FindLanguage(50430);
			
			m_Info_Label.GetComponent<UILabel>().text = strTips;
			
			m_NewObj.SetActive (false);
		}
		
		m_Label_PriceNow.SetActive(false);
		m_Label_PriceOld.SetActive(false);
		
		// Sellable items show a price; all others show their origin instead.
		if(m_Data.nCanSale == 1)
		{
			m_Label_Origin.GetComponent<UILabel>().text = string.Empty;
			
			if(m_Data.nDBuyMoneyType == 1)
			{
				m_Gold_Obj.SetActive (true);
				m_Gem_Obj.SetActive (false);
			}else if(m_Data.nDBuyMoneyType == 2)
			{
				m_Gold_Obj.SetActive (false);
				m_Gem_Obj.SetActive (true);
			}
			m_Price_Label.GetComponent<UILabel>().text = string.Empty;
			// A discount value of 10 shows the full price. Otherwise the price is multiplied by
			// m_nAbate/10 and rounded up, e.g. 99 at 8 gives 79.2, shown as 80, with the old price
			// beside it.
			if(AttireAbate.m_nAbate == 10)
			{
				m_Price_Label.GetComponent<UILabel>().text = string.Format("{0}", m_Data.nDbuyPrice);
			}else
			{
				m_Label_PriceNow.SetActive(true);
				m_Label_PriceOld.SetActive(true);
				
				m_Label_PriceOld.GetComponent<UILabel>().text = string.Format("{0}", m_Data.nDbuyPrice);
				
				float v = m_Data.nDbuyPrice;
				v *= (float)(AttireAbate.m_nAbate)/10.0f;
				
				m_Label_PriceNow.GetComponent<UILabel>().text = string.Format ("{0:f0}", Mathf.Ceil (v));
			}
		}else
		{
			m_Gold_Obj.SetActive (false);
			m_Gem_Obj.SetActive (false);
			m_Price_Label.GetComponent<UILabel>().text = string.Empty;
			
			// Origin codes missing from the switch fall to the default text.
			switch((EGameClothOrigin)m_Data.nOrigin)
            {
                case EGameClothOrigin.ECLOTH_ORIGIN_MAKER:
                    m_Label_Origin.GetComponent<UILabel>().text = "来源：制作";
                break;
                case EGameClothOrigin.ECLOTH_ORIGIN_DEPOTBUY:
                    m_Label_Origin.GetComponent<UILabel>().text = "来源：购买";
                break;
                case EGameClothOrigin.ECLOTH_ORIGIN_HEART:
                    m_Label_Origin.GetComponent<UILabel>().text = "来源：心跳1v1";
                break;
                case EGameClothOrigin.ECLOTH_ORIGIN_MONTHATTEND:
                    m_Label_Origin.GetComponent<UILabel>().text = "来源：登录奖励";
                break;
                case EGameClothOrigin.ECLOTH_ORIGIN_LUCKYROUL:
                    m_Label_Origin.GetComponent<UILabel>().text = "来源：淘宝";
                break;
                case EGameClothOrigin.ECLOTH_ORIGIN_MIZHIWU:
                    m_Label_Origin.GetComponent<UILabel>().text = "来源：糖果屋";
                break;
                case EGameClothOrigin.ECLOTH_ORIGIN_MENGZHIWU:
                    m_Label_Origin.GetComponent<UILabel>().text = "来源：蔷薇堡";
                    break;
                case EGameClothOrigin.ECLOTH_ORIGIN_HUANZHIWU:
                    m_Label_Origin.GetComponent<UILabel>().text = "来源：占星阁";
                break;
                case EGameClothOrigin.ECLOTH_ORIGIN_BEAUTYGROUP:
                    m_Label_Origin.GetComponent<UILabel>().text = "来源：梦幻美团";
                break;
                case EGameClothOrigin.ECLOTH_ORIGIN_EXHCANGE:
                    m_Label_Origin.GetComponent<UILabel>().text = "来源：套装兑换";
                break;
				default:
					m_Label_Origin.GetComponent<UILabel>().text = "来源：暂无";
				break;
            }
		}
		
		// Every bind starts unselected; SetSelectSign switches the backgrounds.
		m_BG_0.SetActive (true);
		m_BG_1.SetActive (false);
	}
	
	void SelectOne()
	{
		// Passes the whole bound item to the depot window's SelectOne.
		Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("SelectOne",m_Data,SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// The matching row swaps to the selected background, hides its badge, marks the item clicked
	/// and asks the depot window to refresh its new-item marks; every other row returns to the
	/// normal background.
	/// </summary>
	void SetSelectSign(int nID)
	{
		if (nID == m_Data.nItemID)
		{
			m_BG_0.SetActive (false);
			m_BG_1.SetActive (true);
			
			if (m_NewObj)
			{
				m_NewObj.SetActive (false);
				
				Singleton<AttrireDepotHelper>.InStance().SetClickState(m_Data.nItemID,true);
				Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("RefreshCurPartNewItem",SendMessageOptions.DontRequireReceiver);
			}
		}else
		{
			m_BG_0.SetActive (true);
			m_BG_1.SetActive (false);
		}
	}
}
