/*
 * Shows a message text on Reset; Clear empties it and sends ScaleEnd to this object's components.
 */
using UnityEngine;

public class ConfirmWindow : MonoBehaviour {

	public 				GameObject							m_InfoLabel;
	
	void Reset(string strTemp){
		m_InfoLabel.GetComponent<UILabel>().text	= strTemp;
	}
	
	void Clear(){
		m_InfoLabel.GetComponent<UILabel>().text	= string.Empty;
		SendMessage("ScaleEnd",SendMessageOptions.DontRequireReceiver);
	}
}
