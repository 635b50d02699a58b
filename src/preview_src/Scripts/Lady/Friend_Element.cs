/*
 * Stores one entry's shop data and shows its name when SetFriendData is sent.
 */
using UnityEngine;

public class Friend_Element : MonoBehaviour {

	public GameObject 			m_NameLabel;
	
	SCLadyShopInfo				m_Data							= new SCLadyShopInfo();
	
	void
	SetFriendData( SCLadyShopInfo data )
	{
		m_Data							= data;
		
		m_NameLabel.GetComponent<UILabel>().text					= m_Data.name;
	}
	void
	SelectOne()
	{
		
	}
}
