/*
 * One street card. SetStreetData stores the street and fills in the icon, description and power
 * cost. SelectOne reports the street ID to both the street panel and the street scene, and
 * SelectSign toggles the highlight when the broadcast ID matches.
 */
using UnityEngine;

public class Street_Element : MonoBehaviour {
	#region UI模块
	
	public GameObject m_IconObj;
	
	public GameObject m_NameObj;
	
	public GameObject m_NumObj;
	
	public GameObject m_Sign_Obj;
	
	#endregion
	
	private BusinessStreetHelper.BusinssStreetTle m_Data = new BusinessStreetHelper.BusinssStreetTle();
	
	#region 事件函数
	
	private void SetStreetData(BusinessStreetHelper.BusinssStreetTle data)
	{
		m_Data = data;
		
		// The icon is requested under the street ID plus 100000; for example, street 3 loads
		// texture 100003.
		DownloadManager.GetInit().LoadTexture(m_Data.nID + 100000, delegate(Texture pic)
			{
				m_IconObj.GetComponent<UITexture>().mainTexture = pic;
			});
		
		m_NameObj.GetComponent<UILabel>().text = m_Data.strDesc;
		m_NumObj.GetComponent<UILabel>().text = string.Format("体力消耗：{0}",m_Data.nPower);
	}
	
	private void SelectOne()
	{
		Base.GetInit().GetWindow("Panel-Street").SendMessage("SelectStreet", m_Data.nID, SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetScene("Street-Scene").SendMessage("SelectStreet", m_Data.nID, SendMessageOptions.DontRequireReceiver);
	}
	
	private void SelectSign(int nID)
	{
		if(nID == m_Data.nID)
		{
			m_Sign_Obj.SetActive(true);
		}
		else
		{
			m_Sign_Obj.SetActive(false);
		}
	}
	#endregion
}
