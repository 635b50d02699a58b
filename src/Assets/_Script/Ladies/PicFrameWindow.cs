/*
 * Each time the window is enabled, one frame is picked at random and shown; disabling hides them
 * all.
 */
using UnityEngine;
using System.Collections.Generic;

public class PicFrameWindow : MonoBehaviour
{
	public List<GameObject>			m_FrameList = new List<GameObject>();

	void Start()
	{
	}

	void Update()
	{
	}

	void OnEnable()
	{
		// The int overload excludes the upper bound, so the pick is 0 to Count-1; an empty list
		// shows nothing.
		int nChoose = Random.Range(0, m_FrameList.Count);

		for (int i = 0; i < m_FrameList.Count; i++)
		{
			if (nChoose == i)
			{
				m_FrameList[i].SetActive(true);
			}
			else
			{
				m_FrameList[i].SetActive(false);
			}
		}
	}

	void OnDisable()
	{
		for (int i = 0; i < m_FrameList.Count; i++)
		{
			m_FrameList[i].SetActive(false);
		}
	}
}
