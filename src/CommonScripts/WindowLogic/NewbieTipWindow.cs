/*
 * Shows a message text received through Reset and hides itself on Close.
 */
using UnityEngine;

public class NewbieTipWindow : MonoBehaviour 
{
	public GameObject m_Label_Info = null;

	void Reset(string strText)
	{
		m_Label_Info.GetComponent<UILabel> ().text = strText;
	}

	void Close()
	{
		gameObject.SetActive (false);
	}
}
