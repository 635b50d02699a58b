/*
 * Puts the name received through SetName into the label.
 */
using UnityEngine;

public class PK_SetPlayerName : MonoBehaviour
{
	public GameObject			m_Label_Name;

	private void SetName(string strName)
	{
		m_Label_Name.GetComponent<UILabel>().text = strName;
	}
}
