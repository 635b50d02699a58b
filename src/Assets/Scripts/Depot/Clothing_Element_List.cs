/*
 * One row of the clothing list. It shows icon, name, owned count and price, and on selection
 * passes the item to the list window, asking for confirmation first when only one copy is owned.
 */
using UnityEngine;

public class Clothing_Element_List : MonoBehaviour {

	public GameObject m_IconObj;
	public GameObject m_NameObj;
	public GameObject m_NumObj;
	public GameObject m_PriceObj;

	private AttireTle m_Data = new AttireTle();
	
	public void SetIconIsNull()
	{
		m_IconObj.GetComponent<UITexture>().mainTexture = null;
	}
	
	public void SetClothingData(AttireTle data)
	{
		m_Data = data;
		
		AttireInst info = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(m_Data.nItemID);
		
		// The icon loads immediately, with no delay; ClothingList blanks every icon with
		// SetIconIsNull before rebinding.
		DownloadManager.GetInit().LoadTexture(m_Data.nItemID, (pic) => {
			m_IconObj.GetComponent<UITexture>().mainTexture = pic;
		});
		
		m_NameObj.GetComponent<UILabel>().text = m_Data.strName;
		
		m_NumObj.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50438);
		m_NumObj.GetComponent<UILabel>().text += string.Format ("{0}", info.nNum);
		
		m_PriceObj.GetComponent<UILabel>().text = string.Format ("{0}", m_Data.nPrice);
		m_PriceObj.GetComponent<UILabel>().text += Singleton<LanguageHelper>.InStance().FindLanguage(50439);
	}
	
	void SelectOne()
	{
		AttireInst Inst = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(m_Data.nItemID);
		// With exactly one copy owned, the two-button prompt calls SelectConfirm on confirm, which
		// sends the same message; cancel does nothing.
		if(Inst.nNum == 1)
		{
			CueWindow.GetInit().Open("衣服全部售出后将无法继续使用，确定要出售此衣服吗？\n（如有重复衣物，建议选择多余衣物销售）", E_CueType.TwoButton, ()=>{SelectConfirm();}, ()=>{SelectCancel();}, 
				"确定", "取消",null);
		}
		else
		{
			Base.GetInit().GetWindow("Panel-ClothingList").SendMessage("SelectOne",m_Data,SendMessageOptions.DontRequireReceiver);
		}
	}
	void SelectConfirm()
	{
		Base.GetInit().GetWindow("Panel-ClothingList").SendMessage("SelectOne",m_Data,SendMessageOptions.DontRequireReceiver);
	}
	void SelectCancel()
	{
		return;
	}
}
