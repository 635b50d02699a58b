/*
 * Each frame, compares this object's x position (when m_bHCompare is set) or else its y position
 * (when m_bVCompare is set) with the same coordinate of m_vCenter. Outside m_ftDistance it hides
 * m_Obj and sends the hide messages; inside it shows them. The horizontal check takes precedence,
 * and with both flags false nothing happens.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour 
{
	public bool m_bHCompare = false;
	public bool m_bVCompare = true;
	
	public Vector3 m_vCenter = Vector3.zero;   // 中心点
	public float m_ftDistance = 1.2f;				// 距离
	public GameObject m_Obj = null;

	bool m_bShow = false;
	
	void Update()
	{
		float fAxis = 0.0f;
		float fSrc = 0.0f;
		
		if (m_bHCompare)
		{
			fAxis = transform.position.x;
			fSrc = m_vCenter.x;
		}
		else
		if (m_bVCompare)
		{
			fAxis = transform.position.y;
			fSrc = m_vCenter.y;
		}
		else
		{
			return;
		}

		// A distance exactly equal to m_ftDistance counts as inside. For example, with center y 0
		// and distance 1.2, a y of 1.5 hides and a y of 1.2 shows.
		if (Mathf.Abs(fAxis - fSrc) > m_ftDistance)
		{
			// m_bShow makes the messages and SetActive run only when the state changes, not every
			// frame.
			if (m_bShow)
			{
				m_bShow = false;
				// 执行隐藏操作
				SendMessage("HideElement", SendMessageOptions.DontRequireReceiver);
				SendMessage("HideChangeIcon", SendMessageOptions.DontRequireReceiver);

				m_Obj.SetActive(false);
			}
		}
		else
		{
			if (!m_bShow)
			{
				m_bShow = true;
				// 执行显示操作
				SendMessage("ShowElement", SendMessageOptions.DontRequireReceiver);
				SendMessage("ShowChangeIcon", SendMessageOptions.DontRequireReceiver);
				m_Obj.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Marks the object hidden without sending the hide messages, so the next Update inside the
	/// range shows it again.
	/// </summary>
	void Close()
	{
		m_bShow = false;
		m_Obj.SetActive(false);
	}
}
