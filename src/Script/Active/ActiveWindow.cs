/*
 * Builds the scrolling list of daily activity tasks and the activity-point progress bar. Start
 * creates a fixed number of rows under a position object and sends the scroll limits to a receiver
 * on this same object. RefreshElement runs from Start and on every enable. It filters the helper's
 * task options, recomputes the lower scroll limit, updates the bar and pushes each task to a row.
 * OnEnable and OnDisable also report entering and leaving the screen to StatAgent.
 */
using UnityEngine;
using System.Collections.Generic;


public class ActiveWindow : MonoBehaviour {
	public GameObject m_Label_Progress;
	public GameObject m_Label_Tip_0;
	public GameObject m_Label_30;
	public GameObject m_Label_60;
	public GameObject m_Label_100;
	public GameObject m_Progress_FG;
	public GameObject m_Element_Prefab;
	public GameObject m_PosObj;
	private float m_ftMinTop = 0.0f;
	private float m_ftMaxTop = 0.0f;
	private float m_ftDest_Y = 0.0f;

	private List<GameObject> m_ElementList = new List<GameObject>();
	private float m_ftLeft = -470;
	private float m_ftTop = 150;
	private float m_ftVSpace = 220;
	private int m_nElementNum = 20;
	private int m_nElementNumPerPage = 2;

	/// <summary>
	/// Gives the row count Start creates, replacing the field's initial 20; tasks beyond these rows
	/// are not shown.
	/// </summary>
	public static int GetElementMax()
	{
		int nMax = 0;
		{
			//非章节日常
			nMax = 12;
		}
		return nMax;
	}

	void Start () {

		m_Label_Tip_0.GetComponent<UILabel> ().text = Singleton<LanguageHelper>.InStance ().FindLanguage (50040);
		m_Label_30.GetComponent<UILabel> ().text = Singleton<LanguageHelper>.InStance ().FindLanguage (50041);
		m_Label_60.GetComponent<UILabel> ().text = Singleton<LanguageHelper>.InStance ().FindLanguage (50042);
		m_Label_100.GetComponent<UILabel> ().text = Singleton<LanguageHelper>.InStance ().FindLanguage (50043);

		// Layout values are multiplied by 0.001041667 to get world units: left -470 becomes about
		// -0.49, top 150 becomes 0.15625 and spacing 220 about 0.229.
		float x0 = m_ftLeft * 0.001041667f;
		float y0 = m_ftTop * 0.001041667f;
		float vSpace0 = m_ftVSpace * 0.001041667f;
		m_nElementNum = GetElementMax ();

		m_PosObj.transform.position = new Vector3 (m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f, 0);
		m_ftMinTop = m_ftTop * 0.001041667f;
		this.SendMessage ("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
		m_ftDest_Y = m_ftTop * 0.001041667f;
		this.SendMessage ("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);
		for(int i = 0; i < m_nElementNum; i ++) {
			GameObject obj = (GameObject)Instantiate (m_Element_Prefab, new Vector3 (x0, y0, 0), Quaternion.identity);
			obj.transform.parent = m_PosObj.transform;
			obj.SendMessage("SetIndex", i + 1, SendMessageOptions.DontRequireReceiver);
			obj.name = string.Format("element-{0}", i); 
			y0 -= vSpace0;
			m_ElementList.Add (obj);
		}
		// This call is needed because Unity calls OnEnable before Start, so the first OnEnable
		// refresh runs with no rows yet and a zero minimum top.
		RefreshElement ();
	}

	void OnEnable() {
		RefreshElement ();
		StatAgent.EntryScene ("Huoyuedu");
	}

	void RefreshElement() {

		List<EnliveOptions> list = new List<EnliveOptions> ();
		for (int i = 0; i < Singleton<EnlivenHelper>.InStance().mEnliveOptions.Length; i ++) {
			if(null != Singleton<EnlivenHelper>.InStance().mEnliveOptions[i]) {
				// Options with indx 2, 3, 4 or 10 are left out of the list.
				if(2 == Singleton<EnlivenHelper>.InStance().mEnliveOptions[i].indx) { continue; }
				if(3 == Singleton<EnlivenHelper>.InStance().mEnliveOptions[i].indx) { continue; }
				if(4 == Singleton<EnlivenHelper>.InStance().mEnliveOptions[i].indx) { continue; }
                if (10 == Singleton<EnlivenHelper>.InStance().mEnliveOptions[i].indx) { continue; }
				list.Add(Singleton<EnlivenHelper>.InStance().mEnliveOptions[i]);
			}
		}

		// With 8 kept options and 2 per page, the limit is 0.15625 + 0.229167 × 6 ≈ 1.531. With 2
		// or fewer options it clamps to the minimum, so the list cannot scroll.
		m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * (list.Count - m_nElementNumPerPage);
		if (m_ftMaxTop < m_ftMinTop) {
			m_ftMaxTop = m_ftMinTop;
		}
		this.SendMessage ("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);

		// Points fill the bar against a cap of 120: 60 points gives 0.5 and a width of 265 out of
		// 530. Below 0.001 the bar is hidden.
		float f = Singleton<EnlivenHelper>.InStance ().mEnlivenValue / 120.0f;
		f = Mathf.Clamp (f, 0, 1);
		if (f < 0.001f) {
			m_Progress_FG.SetActive (false);
		} else {
			m_Progress_FG.SetActive (true);
			m_Progress_FG.GetComponent<UISprite> ().width = (int)(f * 530);
		}
		m_Label_Progress.GetComponent<UILabel> ().text = Singleton<LanguageHelper>.InStance ().FindLanguage (50044);
		m_Label_Progress.GetComponent<UILabel> ().text += string.Format ("{0}/{1}", Singleton<EnlivenHelper>.InStance().mEnlivenValue, 120);

		for(int i = 0; i < m_ElementList.Count; i ++) {
			if(i >= list.Count) {
				m_ElementList[i].SetActive(false);
			} else {
				m_ElementList[i].SetActive(true);
				m_ElementList[i].SendMessage("SetData", list[i], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnDisable() {
		StatAgent.QuitScene ("Huoyuedu");
	}
}
