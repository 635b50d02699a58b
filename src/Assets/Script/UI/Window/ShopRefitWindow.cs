/*
 * Builds a scrolling list of shop floor and carpet options the player is not currently using.
 * Start creates one slot object per floor and carpet template, stacked downward from a fixed top.
 * It also sends its top limits by message to other components on the same object. Reset fills the
 * slots from ShopHelper's template tables, hides the unused ones and recomputes the upper scroll
 * limit. Close switches back to the shop panel and scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Defines a shop refit window.
/// </summary>
public class ShopRefitWindow : MonoBehaviour
{
	public GameObject	m_Title_Label;
	public GameObject	m_Element_Prefab;
	public GameObject	m_PosObj;
	
	/// <summary>
	/// Scroll limits and start position in world units, passed on by message.
	/// </summary>
	private float		m_ftMinTop;
	private float		m_ftMaxTop;
	private float		m_ftDest_Y;
	
	private List<ShopRefit>	m_RefitData = new List<ShopRefit>();
	
	/// <summary>
	/// Layout values are multiplied by 0.001041667 before use; e.g. 696 becomes about 0.725, 228
	/// about 0.2375 and -500 about -0.521.
	/// </summary>
	private float 				m_ftLeft = -500;
	private float 				m_ftTop = 696;
	private float 				m_ftVSpace = 228;
	/// <summary>
	/// Replaced in Start by GetElementMax.
	/// </summary>
	private int   				m_nElementNum = 20;		//插槽数目
	private List<GameObject> 	m_ElementList = new List<GameObject>();
	
	/// <summary>
	/// Rows visible at once; only entries beyond this count extend the scroll range.
	/// </summary>
	private int					m_nElementNumPerPage = 6;

	/// <summary>
	/// The slot count covers all floor and carpet templates, including the ones in use, so slots
	/// are never short of entries.
	/// </summary>
	public static int GetElementMax ()
	{
		int c_0 = 0;

		c_0 += Singleton<ShopHelper>.InStance ().mShopBeautyFloorTles.Count;
		c_0 += Singleton<ShopHelper>.InStance ().mShopBeautyCarpetTles.Count;
		return c_0;
	}

	void Start () 
	{
		m_Title_Label.GetComponent<UILabel> ().text = Singleton<LanguageHelper>.InStance ().FindLanguage (50666);
		
		m_PosObj.transform.position = new Vector3 (m_ftLeft * 0.001041667f,
		                                           m_ftTop * 0.001041667f, 0);
		
		m_ftMinTop = m_ftTop * 0.001041667f;
		SendMessage ("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
		
		m_ftDest_Y = m_ftTop * 0.001041667f;
		SendMessage ("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);

		m_nElementNum = GetElementMax ();

		float nPos_X = m_ftLeft * 0.001041667f;
		float nPos_Y = m_ftTop * 0.001041667f;
		float nVSpace = m_ftVSpace * 0.001041667f;

		for (int i=0; i<m_nElementNum; i++)
		{
			GameObject mObj = (GameObject)Instantiate (m_Element_Prefab, 
                                                       new Vector3(nPos_X, nPos_Y, 0),
			                                           Quaternion.identity);

			// Slots are placed in world space and then parented, each one 0.2375 below the
			// previous.
			mObj.transform.parent = m_PosObj.transform;
			mObj.name = string.Format("element-{0}", i);
			nPos_Y -= nVSpace;
			m_ElementList.Add(mObj);
		}

		Reset ();
	}

	void Reset ()
	{
		m_RefitData.Clear ();

		List<int> mList0 = new List<int> (Singleton<ShopHelper>.InStance ().mShopBeautyFloorTles.Keys);

		for (int i=0; i<mList0.Count; i++)
		{
			// The floor in use is skipped, and the carpet loop below skips mCarpetID the same way;
			// each entry sets only one of the two ids and leaves the other at 0.
			if (Singleton<ShopHelper>.InStance ().mFloorID == mList0[i])
				continue;

			ShopRefit mVal = new ShopRefit ();
			mVal.nFloorID = mList0 [i];
			mVal.nCarpetID = 0;
			mVal.refitInfo = Singleton<ShopHelper>.InStance ().mShopBeautyFloorTles [mList0 [i]];
			m_RefitData.Add (mVal);
		}

		List<int> mList1 = new List<int> (Singleton<ShopHelper>.InStance ().mShopBeautyCarpetTles.Keys);
		
		for (int i=0; i<mList1.Count; i++)
		{
			if (Singleton<ShopHelper>.InStance ().mCarpetID == mList1[i])
				continue;

			ShopRefit mVal = new ShopRefit ();
			mVal.nFloorID = 0;
			mVal.nCarpetID = mList1 [i];
			mVal.refitInfo = Singleton<ShopHelper>.InStance ().mShopBeautyCarpetTles [mList1 [i]];
			m_RefitData.Add (mVal);
		}
		
		// Example: 10 entries give 0.725 + 0.2375 × 4 = 1.675; 6 or fewer entries would give the
		// minimum or less and are clamped to it.
		m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * 
			(m_RefitData.Count - m_nElementNumPerPage);

		if (m_ftMaxTop < m_ftMinTop)
			m_ftMaxTop = m_ftMinTop;

		SendMessage ("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);

		// Slots past the data count are hidden; the rest receive their entry by SendMessage.
		for (int i=0; i<m_ElementList.Count; i++)
		{
			if (i >= m_RefitData.Count) 
			{
				m_ElementList [i].SetActive (false);
			}
			else
			{
				m_ElementList[i].SetActive( true );
				m_ElementList [i].SendMessage ("SetRefitData", m_RefitData [i],
				                               SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Hides this panel and shows the shop panel and its scene again.
	/// </summary>
	private void Close ()
	{
		Base.GetInit ().GetWindow ("Panel-ShopRefit").SetActive (false);
		Base.GetInit ().GetWindow ("Panel-AinShop").SetActive (true);
		Base.GetInit ().GetScene ("AinShop-Scene").SetActive(true);
	}
}
