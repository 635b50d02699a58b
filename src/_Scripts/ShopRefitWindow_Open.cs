/*
 * Hides the shop window and its scene together, then opens the shop refit panel and sends it
 * Reset.
 */
using UnityEngine;

public class ShopRefitWindow_Open : MonoBehaviour {

	void OnClick()
	{
		Base.GetInit ().GetWindow ("Panel-AinShop").SetActive (false);
		Base.GetInit ().GetScene ("AinShop-Scene").SetActive (false);
		Base.GetInit ().GetWindow ("Panel-ShopRefit").SetActive (true);
		Base.GetInit ().GetWindow ("Panel-ShopRefit").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
	}
}
