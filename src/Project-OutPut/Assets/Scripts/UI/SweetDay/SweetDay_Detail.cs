/*
 * Sets the localized title each time the detail window is enabled. Close sends ScaleEnd to this
 * object and deletes the window half a second later through Invoke.
 */
using UnityEngine;

public class SweetDay_Detail : MonoBehaviour {

	public GameObject m_Label_Title;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnEnable () {
		m_Label_Title.GetComponent<UILabel> ().text = LanguageHelper.InStance ().FindLanguage (50272);
	}

	void Close() {
		this.SendMessage ("ScaleEnd", SendMessageOptions.DontRequireReceiver);
		Invoke ("To_Delete", 0.5f);
	}

	void To_Delete() {
		Base.GetInit().DeleteWindow("Panel-SweetDay-Detail");
	}
}
