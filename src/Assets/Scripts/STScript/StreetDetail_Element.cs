/*
 * Fills one goods slot from a material ID: the name comes from the material table, the icon loads
 * asynchronously, and the owned count comes from the player's depot, shown as zero when the depot
 * has no entry.
 */
using UnityEngine;

public class StreetDetail_Element : MonoBehaviour {
	#region UI模块
	
	public GameObject m_IconObj;
	
	public GameObject m_NameLabel;
	
	public GameObject m_NumLabel;
	
	#endregion
	
	#region 事件函数
		
	private void SetMaterialID(int nID)
	{
		MaterialTle tle = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(nID);
		// An unknown ID blanks the name, the count and the sprite name, and no texture load is
		// requested.
		if (tle == null)
		{
			m_IconObj.GetComponent<UISprite>().spriteName = string.Empty;
			m_NameLabel.GetComponent<UILabel>().text = string.Empty;
			m_NumLabel.GetComponent<UILabel>().text = string.Empty;
			return;
		}
		
		m_NameLabel.GetComponent<UILabel>().text = tle.strName;
		DownloadManager.GetInit().LoadTexture(nID, delegate(Texture pic)
			{
				m_IconObj.GetComponent<UITexture>().mainTexture = pic;
			});
		LadiesAsset info = Singleton<MaterialDepotHelper>.InStance().FindMaterial(nID);
		if (info == null)
		{
			m_NumLabel.GetComponent<UILabel>().text = string.Format("当前拥有：{0}个", 0);
			return;
		}
		m_NumLabel.GetComponent<UILabel>().text = string.Format("当前拥有：{0}个",info.num);
	}
	
	private void OnClick()
	{
		
	}
	#endregion
}
