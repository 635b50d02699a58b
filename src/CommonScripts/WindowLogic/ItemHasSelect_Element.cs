/*
 * Shows one chosen attire entry as an icon and a count label. SetData first blanks the label and
 * hides the icon, so a reused slot stays empty unless the item is attire found by GetHLex. The
 * icon texture arrives later through the DownloadManager callback.
 */
using UnityEngine;

public class ItemHasSelect_Element : MonoBehaviour 
{
	public GameObject m_Icon_Attire = null;
	public GameObject m_Label_Name = null;
	
	private ItemDesc m_Data = new ItemDesc();

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void SetData(ItemDesc item)
	{
		m_Data = item;

		m_Label_Name.GetComponent<UILabel>().text = string.Empty;

		m_Icon_Attire.GetComponent<UITexture> ().mainTexture = null;
		m_Icon_Attire.SetActive (false);

		switch((EGameItemType)m_Data.type)
		{
		case EGameItemType.EITEM_TYPE_ATTIRE:
			{
				AttireTle at = Singleton<AttireTleHelper>.InStance().FindAttireTle(m_Data.GetHLex());
				if(at!=null)
				{
					m_Label_Name.GetComponent<UILabel>().text = string.Format("×{0}", m_Data.GetLLex());
					m_Icon_Attire.SetActive (true);
					DownloadManager.GetInit().LoadTexture(at.nItemID, (Texture pic)=>{
						m_Icon_Attire.GetComponent<UITexture>().mainTexture = pic;
					});
				}
				break;
			}
		}
	}
}
