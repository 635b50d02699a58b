/*
 * Runs a three-mode prize-draw window. Reset stores the chosen mode and asks MagicRoomHelper to
 * initialize. On a result of 2, SetInfo shows that mode's tip and button group and rebuilds the
 * cost and free-count labels from the helper's roll counters. EnterCurMode checks the daily limit
 * and the player's money or gems against the price SetInfo cached, then locks the mode buttons.
 * ExecGaming sends the current mode's draw request. m_eType and the three cached prices are
 * shared, so SetInfo must run for the current mode before EnterCurMode compares prices.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class GamingWindow : MonoBehaviour {

	public GameObject			m_Title_Label;
	public GameObject			m_Button_Mode_0;
	public GameObject			m_Button_Mode_1;
	public GameObject			m_Button_Mode_2;
	public GameObject			m_Button_Tip_0;
	public GameObject			m_Button_Tip_1;
	public GameObject			m_Button_Tip_2;
	
	public GameObject			m_ButtonGroup_0;
	public GameObject			m_ButtonGroup_1;
	public GameObject			m_ButtonGroup_2;
	
	public GameObject			m_Label_Tip_0;
	public GameObject			m_Label_Tip_1;
	public GameObject			m_Label_Tip_2;
	
	/// <summary>
	/// Next-draw costs for the Gold, CrazyGold and Gem modes in that order, written by SetInfo from
	/// mCostInfo and read by EnterCurMode. Each is 0 while free draws remain and keeps its last
	/// value once that mode's limit is reached.
	/// </summary>
	int							m_nMi_Price						= 0;
	int							m_nMeng_Price					= 0;
	int							m_nHuan_Price					= 0;

	/// <summary>
	/// Shown by SetInfo in the selection state and hidden once EnterCurMode accepts a draw.
	/// </summary>
	public GameObject			m_Cover_Obj;
	/// <summary>
	/// Remaining-free-draw labels exist only for the Gold and Gem modes; CrazyGold has none.
	/// </summary>
	public GameObject			m_Label_Free_0;
	public GameObject			m_Label_Free_2;

	/// <summary>
	/// Set by Reset and read by SetInfo, EnterCurMode and ExecGaming. Any value other than the
	/// three Gaming_ modes hides all groups or returns at once.
	/// </summary>
	EUI_Type					m_eType							= EUI_Type.Gaming_Gold;
	
	/// <summary>
	/// Sets only the title; every other label waits for SetInfo after a Reset reply.
	/// </summary>
	void
	/// <summary>
	/// Start this instance.
	/// </summary>
	Start()
	{
		m_Title_Label.GetComponent<UILabel>().text					= Singleton< LanguageHelper >.InStance().FindLanguage( 50514 );
	}
	/// <summary>
	/// Returns the window to its selection state for m_eType and rebuilds the cost tips of all
	/// three modes whatever the current mode, so every cached price stays current for EnterCurMode.
	/// Runs after the initialize reply, after each successful draw, and at the end of ExecGaming.
	/// </summary>
	void
	SetInfo()
	{
		// Re-enable the collider, then cycle the object off and on so its components run OnDisable
		// and OnEnable again with the new collider state. EnterCurMode does the same with
		// colliders disabled.
		m_Button_Mode_0.GetComponent<BoxCollider>().enabled			= true;
		m_Button_Mode_0.SetActive(false);
		m_Button_Mode_0.SetActive(true);
		
		m_Button_Mode_1.GetComponent<BoxCollider>().enabled			= true;
		m_Button_Mode_1.SetActive(false);
		m_Button_Mode_1.SetActive(true);
		
		m_Button_Mode_2.GetComponent<BoxCollider>().enabled			= true;
		m_Button_Mode_2.SetActive(false);
		m_Button_Mode_2.SetActive(true);
		
		m_Cover_Obj.SetActive( true );
		
		// A known mode shows exactly one tip button and one button group; an unknown mode hides
		// all six.
		switch( m_eType )
		{
			case EUI_Type.Gaming_Gold:
			{
				m_Button_Tip_0.SetActive( true );
				m_Button_Tip_1.SetActive( false );
				m_Button_Tip_2.SetActive( false );
				
				m_ButtonGroup_0.SetActive( true );
				m_ButtonGroup_1.SetActive( false );
				m_ButtonGroup_2.SetActive( false );
			}
				break;
			case EUI_Type.Gaming_CrazyGold:
			{
				m_Button_Tip_0.SetActive( false );
				m_Button_Tip_1.SetActive( true );
				m_Button_Tip_2.SetActive( false );
				
				m_ButtonGroup_0.SetActive( false );
				m_ButtonGroup_1.SetActive( true );
				m_ButtonGroup_2.SetActive( false );
			}
				break;
			case EUI_Type.Gaming_Gem:
			{
				m_Button_Tip_0.SetActive( false );
				m_Button_Tip_1.SetActive( false );
				m_Button_Tip_2.SetActive( true );
				
				m_ButtonGroup_0.SetActive( false );
				m_ButtonGroup_1.SetActive( false );
				m_ButtonGroup_2.SetActive( true );
			}
				break;
				
			default:
			{
				m_Button_Tip_0.SetActive( false );
				m_Button_Tip_1.SetActive( false );
				m_Button_Tip_2.SetActive( false );
				
				m_ButtonGroup_0.SetActive( false );
				m_ButtonGroup_1.SetActive( false );
				m_ButtonGroup_2.SetActive( false );
			}
				break;
		}

		
		//切换说明
		string temp										= string.Empty;
		// nFreeTime counts draws taken beyond the daily free allowance: with 5 rolls and 3 free
		// draws it is 2, with 1 roll it is -2.
		int nUseTime									= Singleton< MagicRoomHelper >.InStance().mMiRollTime;
		int nFreeTime									= nUseTime - Singleton< MagicRoomHelper >.InStance().mMiRoomDailyFreeTimes;

		// Free draws are used up and the limit is not reached, so the next paid draw's cost is
		// read from mCostInfo at nFreeTime + 1. With 2 paid draws taken, entry 3 is used.
		// mCostInfo needs entries up to mMiMax for this index.
		if( nFreeTime >= 0 && nFreeTime < Singleton< MagicRoomHelper >.InStance().mMiMax )
		{
			nFreeTime					++;
			m_nMi_Price					= Singleton< MagicRoomHelper >.InStance().mCostInfo[ nFreeTime ].micost;
			temp						= Singleton< LanguageHelper >.InStance().FindLanguage( 50515 );
			temp						+= string.Format( "{0}", m_nMi_Price );
			temp						+= Singleton< LanguageHelper >.InStance().FindLanguage( 50516 );
		}
		else if( nFreeTime < Singleton< MagicRoomHelper >.InStance().mMiMax )
		{
			temp						= Singleton< LanguageHelper >.InStance().FindLanguage( 50517 );
			temp						+= string.Format( "{0}", 0 );
			temp						+= Singleton< LanguageHelper >.InStance().FindLanguage( 50518 );
			m_nMi_Price					= 0;
		}
		m_Label_Tip_0.GetComponent<UILabel>().text					= temp;
			
		//切换说明
		temp											= string.Empty;
		// Same calculation for CrazyGold with its own counters and the mengcost column; both
		// branches put the price first, then a line break before the second text.
		nUseTime										= Singleton< MagicRoomHelper >.InStance().mMengRollTime;
		nFreeTime										= nUseTime - Singleton< MagicRoomHelper >.InStance().mMengRoomDailyFreeTimes;

		if( nFreeTime >= 0 && nFreeTime < Singleton< MagicRoomHelper >.InStance().mMengMax )
		{
			nFreeTime					++;
			m_nMeng_Price				= Singleton< MagicRoomHelper >.InStance().mCostInfo[ nFreeTime ].mengcost;
			temp						+= string.Format( "{0}", m_nMeng_Price );
			temp						+= Singleton< LanguageHelper >.InStance().FindLanguage( 50519 );
			temp						+= "\n";
			temp						+= Singleton< LanguageHelper >.InStance().FindLanguage( 50520 );
		}
		else if( nFreeTime < Singleton< MagicRoomHelper >.InStance().mMengMax )
		{
			m_nMeng_Price				= 0;
			temp						+= string.Format( "{0}", m_nMeng_Price );
			temp						+= Singleton< LanguageHelper >.InStance().FindLanguage( 50519 );
			temp						+= "\n";
			temp						+= Singleton< LanguageHelper >.InStance().FindLanguage( 50520 );
		}
		m_Label_Tip_1.GetComponent<UILabel>().text					= temp;

		// Same calculation for Gem, using the mHuan counters and the huancost column.
		nUseTime										= Singleton< MagicRoomHelper >.InStance().mHuanRollTime;
		nFreeTime										= nUseTime - Singleton< MagicRoomHelper >.InStance().mHuanRoomDailyFreeTimes;

		temp											= string.Empty;
		if( nFreeTime >= 0 && nFreeTime < Singleton< MagicRoomHelper >.InStance().mHuanMax )
		{
			nFreeTime					++;
			m_nHuan_Price				= Singleton< MagicRoomHelper >.InStance().mCostInfo[ nFreeTime ].huancost;
			temp						+= Singleton< LanguageHelper >.InStance().FindLanguage( 50521 );
			temp						+= string.Format( "{0}", m_nHuan_Price );
			temp						+= Singleton< LanguageHelper >.InStance().FindLanguage( 50522 );
		}
		else if( nFreeTime < Singleton< MagicRoomHelper >.InStance().mHuanMax )
		{
			m_nHuan_Price					= 0;
			temp						+= Singleton< LanguageHelper >.InStance().FindLanguage( 50521 );
			temp						+= string.Format( "{0}", m_nHuan_Price );
			temp						+= Singleton< LanguageHelper >.InStance().FindLanguage( 50522 );
		}
		
		m_Label_Tip_2.GetComponent<UILabel>().text					= temp;
		
		//免费金币
		int nNum0					= Singleton< MagicRoomHelper >.InStance().mMiRollTime;
		// Clamp used draws to the free allowance so the remaining count never drops below zero: 1
		// roll of 3 free shows 2/3, and 5 rolls show 0/3.
		if( nNum0 > Singleton< MagicRoomHelper >.InStance().mMiRoomDailyFreeTimes ) nNum0	= Singleton< MagicRoomHelper >.InStance().mMiRoomDailyFreeTimes;
		
		temp										= string.Empty;
		temp									+= Singleton< LanguageHelper >.InStance().FindLanguage( 50523 );
		temp									+= string.Format( "{0}/{1}", Singleton< MagicRoomHelper >.InStance().mMiRoomDailyFreeTimes - nNum0, Singleton< MagicRoomHelper >.InStance().mMiRoomDailyFreeTimes );
		m_Label_Free_0.GetComponent<UILabel>().text					= temp;
		
		//免费钻石
		int nNum2					= Singleton< MagicRoomHelper >.InStance().mHuanRollTime;
		// Same clamp for the Gem free count.
		if( nNum2 > Singleton< MagicRoomHelper >.InStance().mHuanRoomDailyFreeTimes ) nNum2	= Singleton< MagicRoomHelper >.InStance().mHuanRoomDailyFreeTimes;
		
		temp										= string.Empty;
		temp									+= Singleton< LanguageHelper >.InStance().FindLanguage( 50524 );
		temp									+= string.Format( "{0}/{1}", Singleton< MagicRoomHelper >.InStance().mHuanRoomDailyFreeTimes - nNum2, Singleton< MagicRoomHelper >.InStance().mHuanRoomDailyFreeTimes );
		m_Label_Free_2.GetComponent<UILabel>().text					= temp;
	}
	
	/// <summary>
	/// Sent by Gaming_Switch with its configured mode. m_eType changes before the request, so later
	/// calls see the new mode even when the reply fails. SetInfo runs only for result 2; any other
	/// code goes to GameData.ShowNotice.
	/// </summary>
	void
	Reset( EUI_Type eType )
	{
		m_eType										= eType;
		
		Singleton< MagicRoomHelper >.InStance().OnAskMagicRoomInitialize( delegate(JObject resp)
		{
			int rees								= (int)resp[ "result" ];
			if( rees == 2 )
			{
				SetInfo();
			}
			else
			{
				GameData.ShowNotice( rees );
			}	
		});
	}
	
	/// <summary>
	/// Sent by Gaming_Enter. It stops with a one-button notice when draws beyond the free allowance
	/// have reached the mode's maximum. It opens the pay tip window when the player holds less than
	/// the price SetInfo cached. Only after both checks pass are the mode buttons locked and the
	/// cover and tips hidden. An unknown mode returns with nothing changed.
	/// </summary>
	void
	EnterCurMode()
	{
		switch( m_eType )
		{
			case EUI_Type.Gaming_Gold:
			{
				int nNum						= Singleton< MagicRoomHelper >.InStance().mMiRollTime;
				int nFree						= nNum - Singleton< MagicRoomHelper >.InStance().mMiRoomDailyFreeTimes;
				if( nFree >= Singleton< MagicRoomHelper >.InStance().mMiMax )
				{
					CueWindow.GetInit().Open( "已达到最大抽奖次数!明天再来哦~",
												E_CueType.OneButton,
												null,
												null,
												"确定",
												"取消",null );
					return;
				}
				
				// Gold and CrazyGold are checked against GetMoney and send PayTip_Gold; Gem is
				// checked against GetGem and sends PayTip_Gem.
				if( Singleton<PlayerHelper>.InStance().GetMoney() < m_nMi_Price )
				{
					Base.GetInit().GetWindow( "Panel-PayTipWindow" ).SetActive( true );
					Base.GetInit().GetWindow( "Panel-PayTipWindow" ).SendMessage( "Reset", EUI_Type.PayTip_Gold, SendMessageOptions.DontRequireReceiver );
					return;
				}
			}
				break;
			case EUI_Type.Gaming_CrazyGold:
			{
				int nNum						= Singleton< MagicRoomHelper >.InStance().mMengRollTime;
				int nFree						= nNum - Singleton< MagicRoomHelper >.InStance().mMengRoomDailyFreeTimes;
				if( nFree >= Singleton< MagicRoomHelper >.InStance().mMengMax )
				{
					CueWindow.GetInit().Open( "已达到最大抽奖次数!明天再来哦~",
												E_CueType.OneButton,
												null,
												null,
												"确定",
												"取消",null );
					return;
				}
				
				if( Singleton<PlayerHelper>.InStance().GetMoney() < m_nMeng_Price )
				{
					Base.GetInit().GetWindow( "Panel-PayTipWindow" ).SetActive( true );
					Base.GetInit().GetWindow( "Panel-PayTipWindow" ).SendMessage( "Reset", EUI_Type.PayTip_Gold, SendMessageOptions.DontRequireReceiver );
					return;
				}
				
				// Only CrazyGold opens the ReadyToGo panel here, before the buttons below are
				// locked.
				Base.GetInit().GetWindow( "Panel-1v1-ReadyToGo" ).SetActive( true );
				Base.GetInit().GetWindow( "Panel-1v1-ReadyToGo" ).SendMessage( "Reset", SendMessageOptions.DontRequireReceiver );
			}
				break;
			case EUI_Type.Gaming_Gem:
			{
				int nNum						= Singleton< MagicRoomHelper >.InStance().mHuanRollTime;
				int nFree						= nNum - Singleton< MagicRoomHelper >.InStance().mHuanRoomDailyFreeTimes;
				if( nFree >= Singleton< MagicRoomHelper >.InStance().mHuanMax )
				{
					CueWindow.GetInit().Open( "已达到最大抽奖次数!明天再来哦~",
												E_CueType.OneButton,
												null,
												null,
												"确定",
												"取消",null );
					return;
				}
				
				if( Singleton<PlayerHelper>.InStance().GetGem() < m_nHuan_Price )
				{
					Base.GetInit().GetWindow( "Panel-PayTipWindow" ).SetActive( true );
					Base.GetInit().GetWindow( "Panel-PayTipWindow" ).SendMessage( "Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver );
					return;
				}
			}
				break;
			default:
				return;
		}
		
		//切换说明
		m_Button_Mode_0.GetComponent<BoxCollider>().enabled			= false;
		// With colliders off, the mode buttons take no clicks until SetInfo re-enables them; the
		// off/on cycle reapplies the collider state as in SetInfo.
		m_Button_Mode_0.SetActive(false);
		m_Button_Mode_0.SetActive(true);
		
		m_Button_Mode_1.GetComponent<BoxCollider>().enabled			= false;
		m_Button_Mode_1.SetActive(false);
		m_Button_Mode_1.SetActive(true);
		
		m_Button_Mode_2.GetComponent<BoxCollider>().enabled			= false;
		m_Button_Mode_2.SetActive(false);
		m_Button_Mode_2.SetActive(true);

		m_Cover_Obj.SetActive( false );
		
		m_Button_Tip_0.SetActive( false );
		m_Button_Tip_1.SetActive( false );
		m_Button_Tip_2.SetActive( false );
	}
	
	/// <summary>
	/// Sends GamingStart to all three groups; Gaming_CrazyGold starts its countdown, and groups
	/// without the handler are skipped because of DontRequireReceiver.
	/// </summary>
	void
	Play_Start()
	{
		m_ButtonGroup_0.SendMessage( "GamingStart", SendMessageOptions.DontRequireReceiver );
		m_ButtonGroup_1.SendMessage( "GamingStart", SendMessageOptions.DontRequireReceiver );
		m_ButtonGroup_2.SendMessage( "GamingStart", SendMessageOptions.DontRequireReceiver );
	}
	
	/// <summary>
	/// Sends the current mode's draw request. nNum is the click count from Gaming_CrazyGold, passed
	/// only to OnAskMeng; Gaming_Play sends 0. A reply with result 2 shows the prize and calls
	/// SetInfo, and other results go to ShowNotice. The SetInfo after the switch runs once the
	/// request call returns, separately from the reply's own SetInfo.
	/// </summary>
	void 
	ExecGaming( int nNum )
	{
		//执行抽奖的具体工作
		switch( m_eType )
		{
			case EUI_Type.Gaming_Gold:
				
				Singleton< MagicRoomHelper >.InStance().OnAskMi( delegate(JObject resp)
				{
					int rees								= (int)resp[ "result" ];
					if( rees == 2 )
					{
						// The Gold reply holds one prize under item, Gem under prize, and
						// CrazyGold a prizes array.
						GameData.ShowItemGet( new ItemDesc(){ type = (int)resp[ "item" ][ "type" ], param = (int)resp[ "item" ][ "param" ] } );
						SetInfo();
					}
					else
					{
						GameData.ShowNotice( rees );
					}
					
				});
		
				break;
			case EUI_Type.Gaming_CrazyGold:
				
				Singleton< MagicRoomHelper >.InStance().OnAskMeng( nNum, delegate(JObject resp)
				{
					int rees						= (int)resp[ "result" ];
					
					if( rees == 2 )
					{
						ItemDesc						element		= new ItemDesc();
						// The prizes array is parsed from its JSON text; each entry's type and
						// param are copied into one shared ItemDesc and shown in order.
						JArray							array		= JArray.Parse( resp[ "prizes" ].ToString() );
						
						for( int i = 0 ; i < array.Count ; i ++ )
						{
							element.type					= (int)array[ i ][ "type" ];
							element.param					= (int)array[ i ][ "param" ];
							
							GameData.ShowItemGet( element );
						}
						
						SetInfo();
					}
					else
					{
						GameData.ShowNotice( rees );
					}
				});
				
				break;
			case EUI_Type.Gaming_Gem:
				
				Singleton< MagicRoomHelper >.InStance().OnAskHuan( delegate(JObject resp)
				{
					int rees								= (int)resp[ "result" ];
					if( rees == 2 )
					{
						GameData.ShowItemGet( new ItemDesc(){ type = (int)resp[ "prize" ][ "type" ], param = (int)resp[ "prize" ][ "param" ] } );
						SetInfo();
					}
					else
					{
						GameData.ShowNotice( rees );
					}
				});
				
				
				break;
				
			default:
				return;
		}
		
		//切换说明
		SetInfo();
	}
	
	/// <summary>
	/// Shows the loading overlay for 5 seconds and switches after 1.45 seconds. ToWorldMap is
	/// invoked by name, so renaming it breaks the switch.
	/// </summary>
	void
	Close_GamingWindow()
	{
		//显示loading动画
		SmallLoading.GetInit().Open( 5f, true );
			
		//关闭抽奖界面,打开魔将居大世界面
		Invoke( "ToWorldMap", 1.45f );
	}
	
	/// <summary>
	/// Hides and deletes this window through Base, shows and resets the world map window, then
	/// sends ChangeLevel to Base.
	/// </summary>
	void
	ToWorldMap()
	{
		Base.GetInit().GetWindow( "Panel-GamingWindow" ).SetActive( false );
		Base.GetInit().DeleteWindow( "Panel-GamingWindow" );
		Base.GetInit().GetWindow( "Panel-WorldMapWindow" ).SetActive( true );
		Base.GetInit().GetWindow( "Panel-WorldMapWindow" ).SendMessage( "Reset", SendMessageOptions.DontRequireReceiver );
		
		//切换场景音乐
		Base.GetInit().SendMessage( "ChangeLevel", SendMessageOptions.DontRequireReceiver );
	}
	
	/// <summary>
	/// Reports entering a fixed statistics scene; OnDisable reports leaving it, so the two follow
	/// the window's active state.
	/// </summary>
	void
	OnEnable()
	{
		StatAgent.EntryScene("Tonghuazhen");
	}
	
	void
	OnDisable()
	{
		StatAgent.QuitScene("Tonghuazhen");
	}
}
