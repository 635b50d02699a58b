/*
 * On press down, not on release, asks the other player's shop window to run Open_Counter.
 */
using UnityEngine;

public class OtherPlayerCounter_Open : MonoBehaviour {

	void OnPress(bool isDown)
	{
		if (isDown) 
		{
			Base.GetInit().GetWindow("Panel-OtherPlayerShop").SendMessage ("Open_Counter", SendMessageOptions.DontRequireReceiver);
		}
	}

}
