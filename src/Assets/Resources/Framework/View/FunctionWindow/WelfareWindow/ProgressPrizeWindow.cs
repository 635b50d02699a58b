/*
 * Hides every element on enable and shows them all once the bank data is loaded: at once if
 * mInitFlag is set, otherwise after an init request returns 2. Any other result leaves them
 * hidden.
 */
using UnityEngine;
using System.Collections.Generic;
public class ProgressPrizeWindow : MonoBehaviour {
	public List<GameObject> m_ElementList = new List<GameObject>();
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable()
	{
		for(int i=0; i<m_ElementList.Count; i++)
		{
			m_ElementList[i].SetActive(false);
		}

		if(CoilBankHelper.InStance().mInitFlag)
		{
			for(int i=0; i<m_ElementList.Count; i++)
			{
				m_ElementList[i].SetActive(true);
			}
		}
		else
		{
			CoilBankHelper.InStance().OnAskCoilBankInit((resp)=>
			                                      {
				int result = (int)resp["result"];
				if(result == 2)
				{
					for(int i=0; i<m_ElementList.Count; i++)
					{
						m_ElementList[i].SetActive(true);
					}
				}
			});
		}
	}
}
