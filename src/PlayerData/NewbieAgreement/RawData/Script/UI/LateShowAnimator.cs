/*
 * On Start, hides every object in this hierarchy that carries an Animator, then reactivates them
 * all lateTime seconds later so their animations begin after a delay.
 */
using UnityEngine;

public class LateShowAnimator : MonoBehaviour {
	
	Animator[] amtorList;
	public float lateTime=0.5f;
	// Use this for initialization
	void Start () {
		
		amtorList=gameObject.GetComponentsInChildren<Animator>();
		for (int i=0;i<amtorList.Length;++i)
		{
			amtorList[i].gameObject.SetActive(false);
		}
		
		// Nothing is scheduled when no Animator was found.
		if(amtorList.Length>0)
			Invoke("ShowAnimator",lateTime);
	}
	
	void ShowAnimator()
	{
		for (int i=0;i<amtorList.Length;++i)
		{
			amtorList[i].gameObject.SetActive(true);
		}
	}
	
}
