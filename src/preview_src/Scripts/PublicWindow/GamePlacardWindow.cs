/*
 * Shows announcements in one text label and closes back to the download flow. Reset joins each
 * title and body with line breaks and sends scroll limits to components on this object. Close
 * deletes the window and, when CommonData.bIsUpdate is false, asks Panel-DownLoad to check files.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePlacardWindow : MonoBehaviour {

	public GameObject			m_Label_Close;
	public GameObject			m_Text_Label;
	
	float						m_ftTop							= 215f;
	float						ftUIScale						= 0.00390625f * 0.4f;
	
	void
	Start()
	{
		m_Label_Close.GetComponent<UILabel>().text					= string.Empty;
	}
	
	void
	Reset( List<LadiesAnnouncement> tempList )
	{
		string temp										= string.Empty;
		for( int i  = 0 ; i < tempList.Count ; i ++ )
		{
			temp										+= tempList[i].title;
			temp										+= "\n";
			temp										+= tempList[i].ctx;
			temp										+= "\n";
		}
		
		m_Text_Label.GetComponent<UILabel>().text					= temp;
		
		float ftMinTop									= m_ftTop * ftUIScale;
		SendMessage( "SetMinTop", ftMinTop, SendMessageOptions.DontRequireReceiver );
		SendMessage( "SetDest_Y", ftMinTop, SendMessageOptions.DontRequireReceiver );
		SendMessage( "ResetForce", SendMessageOptions.DontRequireReceiver );
		
		float ftTextHeight								= m_Text_Label.GetComponent<UILabel>().height - 300f;
		// ftUIScale is 0.0015625, so the minimum top is 0.3359375. Text 800 high gives a maximum
		// of 1.1171875, and text under 300 high is clamped to the minimum.
		float ftMaxTop									= ftMinTop + ftTextHeight * ftUIScale;
		if( ftMaxTop < ftMinTop ) ftMaxTop					= ftMinTop;

		SendMessage( "SetMaxTop", ftMaxTop, SendMessageOptions.DontRequireReceiver );
	}
	
	void
	Close()
	{
		this.gameObject.SetActive(false);
		Base.GetInit().DeleteWindow("Panel-GamePlacardWindow");
		if( false == CommonData.bIsUpdate )
		{
			GameObject DownLoadWindow							= GameObject.Find( "Panel-DownLoad" );
			if( null != DownLoadWindow )
			{
				DownLoadWindow.SendMessage( "CheckFiles", SendMessageOptions.DontRequireReceiver );
			}
		}
	}
}
