/*
 * Runs the CrazyGold timed round. GamingStart records the start time. Update maps elapsed time to
 * phases: 0 under 3 seconds, 1 under 4 seconds, and 2 after that. CustomEvent acts once per phase.
 * During phase 0 the label counts down and Card_Click counts clicks and flashes effects. Phase 2
 * stops the round, hides the effects and sends ExecGaming with the click count.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gaming_CrazyGold : MonoBehaviour {

	public GameObject				m_CountDown_Obj;
	bool							m_bStart						= false;
	float							m_ftTime						= 0f;
	int								m_nProgress						= -1;
	public List<GameObject>			m_EffectList					= new List<GameObject>();
	
	int								m_nClick						= 0;
	void 
	Update()
	{
		if( m_bStart == false ) return;
		
		// A frame jumping from under 3 to over 4 seconds goes straight to phase 2, so the phase 1
		// text never shows.
		float ftTime											= Time.time - m_ftTime;
		
		if( ftTime < 3f )
		{
			CustomEvent( 0 );
		}
		else if( ftTime < 4f )
		{
			CustomEvent( 1 );
		}
		else
		{
			CustomEvent( 2 );
		}
		
		//倒计时
		if( 0 == m_nProgress )
		{
			// At 1.25 seconds elapsed, the label shows the text followed by 1.75.
			float ftResult										= 3f - ftTime;
			if( ftResult < 0f ) ftResult						= 0f;
			
			string temp											= string.Empty;
			temp							+= Singleton< LanguageHelper >.InStance().FindLanguage( 50512 );
			temp							+= string.Format( "{0:f2}", ftResult );
			
			m_CountDown_Obj.GetComponent<UILabel>().text						= temp;
		}
	}
	
	void
	CustomEvent( int nProgress )
	{
		// Phases only move forward, so each case runs once per round; GamingStart's -1 lets phase
		// 0 run again.
		if( m_nProgress >= nProgress ) return;
		m_nProgress											= nProgress;
		
		switch( m_nProgress )
		{
			case 0: 
			{
			}
				break;
			case 1: 
			{
				m_CountDown_Obj.GetComponent<UILabel>().text					= Singleton< LanguageHelper >.InStance().FindLanguage( 50513 );
			}
				break;
			case 2: 
			{
				m_bStart											= false;
				m_CountDown_Obj.GetComponent<UILabel>().text					= string.Empty;
				//关闭所有的指示图标
				for( int i = 0 ; i < m_EffectList.Count ; i ++ )
				{
					m_EffectList[ i ].SetActive(false);
				}
				
				//开始抽奖
				Base.GetInit().GetWindow( "Panel-GamingWindow" ).SendMessage( "ExecGaming", m_nClick, SendMessageOptions.DontRequireReceiver );
			}
				break;
				
			default:
				break;
		}
	}
	
	void 
	GamingStart()
	{
		m_bStart											= true;
		
		m_ftTime											= Time.time;
		
		m_nProgress											= -1;

		m_nClick											= 0;
	}
	
	void
	Card_Click()
	{
		if( m_bStart == false ) return;
		if( m_nProgress != 0 ) return;
		
		m_nClick ++;
		// Needs at least eight effects: the first click lights index 1, the eighth index 0, then
		// the cycle repeats.
		int nNum											= m_nClick % 8;
		m_EffectList[ nNum ].SetActive( false );	
		m_EffectList[ nNum ].SetActive( true );
	}
}
