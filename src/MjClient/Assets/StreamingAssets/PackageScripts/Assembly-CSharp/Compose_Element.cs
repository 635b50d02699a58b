/*
 * Shows one material slot: SetData stores an ID and loads its icon, other setters change the count
 * label and the cover and invalid marks, and a click opens the material info panel for that ID.
 */
using UnityEngine;

public class Compose_Element : MonoBehaviour {

	
	public GameObject m_Icon_Obj;
	public GameObject m_Num_Label;
	public GameObject m_Invalid_Obj;
	public GameObject m_Cover_Obj;

	private int m_nID;
	
	private void SetData(int nID){
		m_nID = nID;
		// The texture arrives through a callback, so the icon may update after SetData returns.
		DownloadManager.GetInit().LoadTexture(m_nID,delegate(Texture pic){
			m_Icon_Obj.GetComponent<UITexture>().mainTexture = pic;
		});
		
	}
	
	private void SetMaterialNum(string strNum){
		m_Num_Label.GetComponent<UILabel>().text	= strNum;
	}
	
	private void SetCover(bool bCover){
		if(bCover){
			m_Cover_Obj.SetActive(true);
		}else{
			m_Cover_Obj.SetActive(false);
		}
	}
	
	private void SetInvalid(bool bInvalid){
		if(bInvalid){
			m_Invalid_Obj.SetActive(true);
			m_Num_Label.GetComponent<UILabel>().color	= Color.red;
		}else{
			m_Invalid_Obj.SetActive(false);
			m_Num_Label.GetComponent<UILabel>().color	= Color.black;
		}
	}

	void OnClick () {
		MaterialTle mt = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(m_nID);
		// IDs missing from the material table open nothing.
		if(mt == null)
			return;
		Base.GetInit().GetWindow("Panel-MaterialInfo").SetActive(true);
		Base.GetInit().GetWindow("Panel-MaterialInfo").SendMessage("SetMaterialID_2",m_nID,SendMessageOptions.DontRequireReceiver);
		
		
	}
}
