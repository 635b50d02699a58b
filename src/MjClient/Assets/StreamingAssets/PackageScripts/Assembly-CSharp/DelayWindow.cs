/*
 * Steps through m_ElementList one element per second after Reset. Update turns elapsed whole
 * seconds into a stage, CustomEvent shows only the element at that index, and at ten seconds or
 * later the delay panel is hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class DelayWindow : MonoBehaviour {
	
	
	public 				List<GameObject>			m_ElementList		= new List<GameObject>();
	
	private float 		m_ftTime;
	/// <summary>
	/// Highest stage already fired; -1 lets stage 0 fire after Reset.
	/// </summary>
	private int 		m_nProgress			= -1;
	
	void Update () {
		float t = Time.time - m_ftTime;
		if(t < 1.0f){
			CustomEvent(0);
		}else if(t < 2.0f){
			CustomEvent(1);
		}else if(t < 3.0f){
			CustomEvent(2);
		}else if(t < 4.0f){
			CustomEvent(3);
		}else if(t < 5.0f){
			CustomEvent(4);
		}else if(t < 6.0f){
			CustomEvent(5);
		}else if(t < 7.0f){
			CustomEvent(6);
		}else if(t < 8.0f){
			CustomEvent(7);
		}else if(t < 9.0f){
			CustomEvent(8);
		}else if(t < 10.0f){
			CustomEvent(9);
		}else{
			CustomEvent(10);
		}
	}
	
	void CustomEvent(int nProgress){
		if(m_nProgress >= nProgress)return;
		m_nProgress = nProgress;
		switch(m_nProgress){
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:{
			// Each stage rewrites every element, so a skipped stage leaves nothing stale switched
			// on; e.g. at 3.4 s only element 3 is active.
			for(int i=0;i<m_ElementList.Count;i++){
				if(m_nProgress == i){
					m_ElementList[i].SetActive(true);
				}else{
					m_ElementList[i].SetActive(false);
				}
			}
		}break;
		case 10:{
			for(int i=0;i<m_ElementList.Count;i++){
				if(m_nProgress == i){
					m_ElementList[i].SetActive(true);
				}else{
					m_ElementList[i].SetActive(false);
				}
			}
			Base.GetInit().GetWindow("Panel-DelayWindow").SetActive(false);
		}break;
			default:break;
		}
	}

	void Reset () {
		m_ftTime	= Time.time;
		m_nProgress	= -1;
	}
}
