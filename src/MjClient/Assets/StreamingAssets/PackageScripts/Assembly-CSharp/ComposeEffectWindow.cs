/*
 * Runs a timed compose effect. Reset records a start time, Update turns elapsed seconds into
 * stages 0 to 3, and CustomEvent sends each stage's messages to the compose and cover panels. The
 * last stage hides this panel and asks for the clothing to be made.
 */
using UnityEngine;

public class ComposeEffectWindow : MonoBehaviour {
	
	private float 		m_ftTime;
	/// <summary>
	/// Highest stage already fired; -1 means none, so stage 0 can fire after Reset.
	/// </summary>
	private int 		m_nProgress			= -1;
	
	void Update(){
		float t = Time.time - m_ftTime;
		if(t < 0.5f){
			CustomEvent(0);
		}else if(t < 1.7f){
			CustomEvent(1);
		}else if(t < 2.0f){
			CustomEvent(2);
		}else{
			CustomEvent(3);
		}
	}
	
	private void Reset () {
		m_ftTime	= Time.time;
		m_nProgress	= -1;
	}
	
	private void CustomEvent(int nProgress){
		// Stages only move forward and each fires once, so a stage that is jumped over is lost;
		// e.g. a first frame at 1.8 s fires stage 2 but never stage 0.
		if(m_nProgress >= nProgress)return;
		m_nProgress = nProgress;
		switch(m_nProgress){
		case 0:{
			Base.GetInit().GetWindow("Panel-ClothingCompose").SendMessage("Pin_Start",SendMessageOptions.DontRequireReceiver);
		}break;
		case 1:{
		}break;
		case 2:{
			Base.GetInit().GetWindow("Panel-ClothingCompose").SendMessage("Pin_Stop",SendMessageOptions.DontRequireReceiver);
			Base.GetInit().GetWindow("Panel-WhiteCover").SetActive(true);
			Base.GetInit().GetWindow("Panel-WhiteCover").SendMessage("Reset",1,SendMessageOptions.DontRequireReceiver);
		}break;
		case 3:{
			Base.GetInit().GetWindow("Panel-ComposeEffect").SetActive(false);
			Base.GetInit().GetWindow("Panel-ClothingCompose").SendMessage("Clothing_Make",SendMessageOptions.DontRequireReceiver);
			Base.GetInit().GetWindow("Panel-ClothingCompose").SendMessage("RefreshUI",SendMessageOptions.DontRequireReceiver);
		}break;
		default:break;
		}
	}
}
