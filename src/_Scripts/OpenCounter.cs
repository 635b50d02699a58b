/*
 * Holds an index field and an OnPress handler that does nothing.
 */
using UnityEngine;

public class OpenCounter : MonoBehaviour {
	public int m_nIndex = 0;

	void OnPress(bool isDown)
	{
		if (isDown) 
		{
		}

	}
}
