/*
 * Once 0.9 seconds pass after m_ftStartTime, Update moves that time an hour ahead.
 */
using UnityEngine;

public class CoverWindow : MonoBehaviour {

	public 				GameObject 						m_Effect_Prefab;	
	
	private 			float 							m_ftStartTime; 

	void Update () {
		if(m_ftStartTime + 0.9f < Time.time){
			m_ftStartTime 		= Time.time + 3600;
		}
	}
	
	void Reset () {
	}
}
