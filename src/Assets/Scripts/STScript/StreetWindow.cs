/*
 * Paged, swipeable list of open streets. Start lays out a fixed pool of elements under a scrolling
 * parent, and RefreshElement shows one element per open street and recomputes the page count.
 * Update moves the parent toward m_vDestPos or follows an active drag; drag, press and page-button
 * messages shift m_vDestPos by one page width. The selected street is static, so it survives the
 * window being rebuilt. MaterialStreet_Close tears the window down and reopens whichever window
 * m_nSrc names.
 */
using System.Collections.Generic;

using UnityEngine;

public class StreetWindow : MonoBehaviour {

	#region 界面模块

	public GameObject m_Title_Label;
	
	public GameObject m_Button_LookOver;
	
	public GameObject m_Button_Enter;
	
	public GameObject m_Element_Prefab;
	
	public GameObject m_PosObj;
	
	public GameObject m_PageLabel;
	
	#endregion

	private float m_ftDragDistance;

	/// <summary>
	/// Set by SetSource; -1, or any value other than 0, 1 or 2, makes MaterialStreet_Close open no
	/// follow-up window.
	/// </summary>
	private int m_nSrc = -1;
	
	private List<GameObject> m_ElementList = new List<GameObject>();
	
	private float m_ftLeft = -410.400f;
	
	private float m_ftTop = 30f;
	
	private float m_ftHSpace = 487.2f;
	
	private float m_ftVSpace = 470f;
	
	private int m_nElementNum = 20;
	
	private int m_nElementNumPerPage = 4;
	
	private Vector3 m_vDestPos = Vector3.zero;
	
	private int m_nCurPageNum = 1;
	
	private int m_nMaxPageNum = 1;
	
	#region 事件函数
	
	/// <summary>
	/// Static, so the selection persists across instances of this window and is reapplied at the
	/// end of every RefreshElement.
	/// </summary>
	private static int m_nCurStreet = 1;

	private void Start() {
		m_Title_Label.GetComponent<UILabel>().text = "素材街";
		
		// All layout values are scaled into world units by the same factor; for example, m_ftLeft
		// -410.4 becomes about -0.4275 and m_ftHSpace 487.2 about 0.5075.
		float fLeft = m_ftLeft * 0.001041667f;
		float fTop = m_ftTop * 0.001041667f;
		float fHSpace = m_ftHSpace * 0.001041667f;
		float fVSpace = m_ftVSpace * 0.001041667f;
		
		int j = 0;
		
		m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f,  m_ftTop * 0.001041667f,  0);
		m_vDestPos = m_PosObj.transform.position;
		
		for (int i = 0; i < m_nElementNum; i++)
		{
			// Slot j within a page uses column j%2 and row j/2, so slots 0 to 3 land top-left,
			// top-right, bottom-left and bottom-right.
			GameObject newItem = (GameObject)Instantiate(m_Element_Prefab, new Vector3( fLeft + (j%2) * fHSpace, fTop - (j/2) * fVSpace , 0 ), Quaternion.identity);
			newItem.transform.parent = m_PosObj.transform;
			m_ElementList.Add(newItem);
			j++;
			
			if (m_nElementNumPerPage == j)
			{
				j = 0;
				// After every fourth element the column origin moves right by one page width. This
				// step must equal the 1.1250004 step used when paging, or the pages would not line
				// up with the view.
				fLeft += 1.1250004f;
			}
		}
		
		RefreshElement();
	}
	
	void Update()
	{
		Vector3 movePos = m_PosObj.transform.position;
		
		// While a drag is active, the parent is pinned to the page target plus the drag offset;
		// otherwise it moves back toward the target at 3 units per second.
		if(Mathf.Abs(m_ftDragDistance) > 0.01f)
		{
			movePos = m_vDestPos;
			movePos.x += m_ftDragDistance;
		}
		else
		{
			movePos = Vector3.MoveTowards(movePos, m_vDestPos, Time.deltaTime * 3.0f);
		}
		m_PosObj.transform.position = movePos;
	}
	
	/// <summary>
	/// If the open-street list is empty, a server request is sent and the refresh runs only when
	/// the reply's result is 2; if the list is null, nothing is refreshed.
	/// </summary>
	void OnEnable()
	{
		if(Singleton<BusinessStreetHelper>.InStance().mOpenBusinessStreet != null) 
		{
			if(Singleton<BusinessStreetHelper>.InStance().mOpenBusinessStreet.Count == 0)
			{
				Singleton<BusinessStreetHelper>.InStance().OnAskInitializeBusinessStreet(resp => {
					int nResult = (int)resp["result"];
					if (nResult == 2)
					{
						RefreshElement();
					}
					else
					{ GameData.ShowNotice(nResult); }
				});
			}
			else
			{
				RefreshElement();
			}
		}
	}
	
	private void RefreshElement()
	{
		List<BusinessStreetHelper.BusinssStreetTle> streetList = new List<BusinessStreetHelper.BusinssStreetTle>();
		for (int i = 0; i < Singleton<BusinessStreetHelper>.InStance().mOpenBusinessStreet.Count; i++)
		{
			BusinessStreetHelper.BusinssStreetTle tle = Singleton<BusinessStreetHelper>.InStance().FindBusinessStreet(Singleton<BusinessStreetHelper>.InStance().mOpenBusinessStreet[i]);
			if (tle != null)
			{
				streetList.Add(tle);
			}
		}
		
		for (int j = 0; j < m_ElementList.Count; j++)
		{
			if (j >= streetList.Count)
			{
				m_ElementList[j].SetActive(false);
			}
			else
			{
				m_ElementList[j].SetActive(true);
				m_ElementList[j].SendMessage("SetStreetData",streetList[j],SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Ceiling division with a minimum of one page: 0 streets give 1 page, 4 give 1, and 5 give
		// 2.
		if (streetList.Count % m_nElementNumPerPage == 0)
		{
			m_nMaxPageNum = streetList.Count / m_nElementNumPerPage;
		}
		else
		{
			m_nMaxPageNum = streetList.Count / m_nElementNumPerPage + 1;
		}
		if (m_nMaxPageNum < 1)
		{
			m_nMaxPageNum = 1;
		}
		
		PageNumInfo info = new PageNumInfo();
		info.nCurPage = m_nCurPageNum;
		info.nMaxPage = m_nMaxPageNum;
		m_PageLabel.SendMessage("SetPage",info, SendMessageOptions.DontRequireReceiver);
		
		SelectStreet(m_nCurStreet);
	}
	
	private void DragEvent(Vector2 delta)
	{
		// Accumulates horizontal pixel movement divided by screen height and doubled; for example,
		// a 108-pixel drag on a 1080-pixel-high screen adds 0.2.
		m_ftDragDistance += delta.x /Screen.height * 2;
	}
	
	private void PressEvent(bool isDown)
	{
		// On release, a drag beyond 0.01 in either direction turns one page and clears the offset.
		// A smaller drag keeps its offset, which carries into the next drag.
		if(!isDown)
		{
			// A leftward (negative) drag advances to the next page by moving the target left; on
			// the last page the offset is still cleared, but nothing moves.
			if(m_ftDragDistance < -0.01f)
			{
				m_ftDragDistance = 0f;
				if(m_nCurPageNum < m_nMaxPageNum)
				{
					m_nCurPageNum++;
					m_vDestPos.x -= 1.1250004f;
				}
			}
			else if(m_ftDragDistance > 0.01f)
			{
				m_ftDragDistance = 0f;
				if(m_nCurPageNum > 1)
				{
					m_nCurPageNum--;
					m_vDestPos.x += 1.1250004f;
				}
			}
			
			PageNumInfo info = new PageNumInfo();
			info.nCurPage = m_nCurPageNum;
			info.nMaxPage = m_nMaxPageNum;
			m_PageLabel.SendMessage("SetPage",info, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void PageNumAdd()
	{
		if(m_nCurPageNum < m_nMaxPageNum)
		{
			m_nCurPageNum++;
			m_vDestPos.x -= 1.1250004f;
		}
		PageNumInfo info = new PageNumInfo();
		info.nCurPage = m_nCurPageNum;
		info.nMaxPage = m_nMaxPageNum;
		m_PageLabel.SendMessage("SetPage",info, SendMessageOptions.DontRequireReceiver);
	}
	
	private void PageNumReduce()
	{
		if(m_nCurPageNum > 1)
		{
			m_nCurPageNum--;
			m_vDestPos.x += 1.1250004f;
		}
		PageNumInfo info = new PageNumInfo();
		info.nCurPage = m_nCurPageNum;
		info.nMaxPage = m_nMaxPageNum;
		m_PageLabel.SendMessage("SetPage",info, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Stores the choice and broadcasts it to every pooled element; each element shows its sign
	/// only when the ID matches its own street.
	/// </summary>
	private void SelectStreet(int nID)
	{
		m_nCurStreet = nID;
		for (int i = 0; i < m_ElementList.Count; i++)
		{
			m_ElementList[i].SendMessage("SelectSign",m_nCurStreet,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void Enter_Street()
	{
		BusinessStreetHelper.BusinssStreetTle data = Singleton<BusinessStreetHelper>.InStance().FindBusinessStreet(m_nCurStreet);
		if (data == null) { return; }
		
		if (Singleton<PlayerHelper>.InStance().GetPower() < data.nPower)
		{
			Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Power,SendMessageOptions.DontRequireReceiver);
			return;
		}
		
		Base.GetInit().GetWindow("Panel-Street").SetActive(false);
		
		Base.GetInit().GetWindow("Panel-Dial").SetActive(true);
		Base.GetInit().GetWindow("Panel-Dial").SendMessage("Reset",m_nCurStreet,SendMessageOptions.DontRequireReceiver);

		Base.GetInit().GetScene("Street-Scene").SendMessage("GirlGetIn",SendMessageOptions.DontRequireReceiver);
	}
	
	private void LookOver_Street()
	{
		BusinessStreetHelper.BusinssStreetTle data = Singleton<BusinessStreetHelper>.InStance().FindBusinessStreet(m_nCurStreet);
		if (data == null) { return; }
		
		Base.GetInit().GetWindow("Panel-Street").SetActive(false);
		Base.GetInit().GetWindow("Panel-StreetDetail").SetActive(true);
		Base.GetInit().GetWindow("Panel-StreetDetail").SendMessage("Reset",m_nCurStreet,SendMessageOptions.DontRequireReceiver);
	}
	
	#endregion
	
	private void SetSource(int nSrc)
	{
		m_nSrc = nSrc;
	}
	
	private void MaterialStreet_Close()
	{
		DownloadManager.GetInit().ClearAllTexture();
		
		Base.GetInit().GetWindow("Panel-Street").SetActive(false);
		Base.GetInit().GetScene("Street-Scene").SetActive(false);
		
		Base.GetInit().DeleteWindow("Panel-Street");
		Base.GetInit().DeleteScene("Street-Scene");

		// 0 reopens the depot with AVTMAX, 1 reopens the material depot, and 2 reopens the
		// clothing compose panel with a refresh.
		switch (m_nSrc)
		{
		case 0:
			Base.GetInit().GetWindow("Panel-DepotWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("Reset",AttireTle.EAvtPart.AVTMAX,SendMessageOptions.DontRequireReceiver);
			break;
		case 1:
			Base.GetInit().GetWindow("Panel-Material-Depot").SetActive(true);
			Base.GetInit().GetWindow("Panel-Material-Depot").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
			break;
		case 2:
			Base.GetInit().GetWindow("Panel-ClothingCompose").SetActive(true);
			Base.GetInit().GetWindow("Panel-ClothingCompose").SendMessage("RefreshUI",SendMessageOptions.DontRequireReceiver);
			break;
		}
		
	}
}
