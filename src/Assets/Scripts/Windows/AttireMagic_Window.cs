/*
 * Transformation window for attire. Reset clears the icon on every card, on the result card and on
 * the source button. It leaves the cards and the result card hidden, shows the source and exit
 * buttons, and hides the transform button. MagicEnd hides the cards and shows the result card with
 * m_MagicResult's item ID.
 */
using UnityEngine;

public class AttireMagicWindow : MonoBehaviour 
{
	
	public GameObject m_Title_Label;
	public GameObject m_Src_Button;
	public GameObject m_ToMagic_Button;
	public GameObject m_GemCostLabel;
	public GameObject m_Result_Card;
	public GameObject m_Exit_Button;

	/// <summary>
	/// The template whose item ID MagicEnd sends to the result card.
	/// </summary>
	AttireTle m_MagicResult = new AttireTle();
	public System.Collections.Generic.List<GameObject> m_Card_List = new System.Collections.Generic.List<GameObject>();
	void Start () 
	{
	}
	
	void Reset()
	{
		for(int i = 0; i < m_Card_List.Count;++i)
		{
			m_Card_List[i].SetActive(true);
			m_Card_List[i].SendMessage("SetIconToNull",SendMessageOptions.DontRequireReceiver);
			m_Card_List[i].SetActive(false);
		}
		
		m_Result_Card.SetActive(true);
		m_Result_Card.SendMessage("SetIconToNull",SendMessageOptions.DontRequireReceiver);
		m_Result_Card.SetActive(false);
		
		m_Src_Button.SetActive(true);
		m_Src_Button.SendMessage("SetIconToNull",SendMessageOptions.DontRequireReceiver);

		m_ToMagic_Button.SetActive(false);
		m_Exit_Button.SetActive(true);
	}
	
	//设置源衣物啊
	void SetSrcClothingID(uint nID)
	{
		
	}
	
	void ToMagic()
	{
		
	}
	
	void MagicEnd()
	{
		for(int i = 0; i < m_Card_List.Count;++i)
		{
			m_Card_List[i].SetActive(false);
		}
		
		m_Result_Card.SetActive(true);
		m_Result_Card.SendMessage("SetData",m_MagicResult.nItemID,SendMessageOptions.DontRequireReceiver);
	}
	
	void GetPrize()
	{
		
	}
}
