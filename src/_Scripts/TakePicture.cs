/*
 * Tells the clothing panel to run Take_Picture first, then opens the Take-Pic panel and resets it.
 */
using UnityEngine;

public class TakePicture : MonoBehaviour {

	void OnClick()
	{
		Base.GetInit ().GetWindow ("Panel-ChangeClothing").SendMessage ("Take_Picture", SendMessageOptions.DontRequireReceiver);
		Base.GetInit ().GetWindow ("Panel-Take-Pic").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-Take-Pic").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
	}
	
}
