/*
 * Shows the count of free 1v1 tickets once ticket info has arrived, polling every second until
 * CommonData.bGet1v1TicketInfo is set.
 */
using UnityEngine;

public class OneVsOne_Ticket : MonoBehaviour
{
	public GameObject			m_BG_Obj;
	public GameObject			m_Label_Num;

	void OnEnable()
	{
		m_BG_Obj.SetActive(false);
		m_Label_Num.SetActive(false);

		InvokeRepeating("Refresh_Self", 1, 1);
	}

	void Refresh_Self()
	{
		if (!CommonData.bGet1v1TicketInfo)
		{
			return;
		}
		// Polling stops after the first check that finds the info; later changes appear only on
		// re-enable.
		CancelInvoke("Refresh_Self");

		// 无限
		if (Singleton<HeartArenaHelper>.InStance().mTicketType == 0)
		{
			m_BG_Obj.SetActive(true);
			m_Label_Num.SetActive(true);
			m_Label_Num.GetComponent<UILabel>().text = "∞";
		}
		// 有限
		else
		{
			if (Singleton<HeartArenaHelper>.InStance().mFreeCount > 0)
			{
				m_BG_Obj.SetActive(true);
				m_Label_Num.SetActive(true);
				m_Label_Num.GetComponent<UILabel>().text = string.Format("{0}", Singleton<HeartArenaHelper>.InStance().mFreeCount);
			}
		}
	}
}
