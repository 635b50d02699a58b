/*
 * Responds on press-down rather than on release. It hides the AinShop panel and its scene, then
 * shows Panel-ShopRefit and sends it Reset.
 */
using UnityEngine;

public class Aide_Open : MonoBehaviour 
{
	void OnPress( bool isDown )
	{
		if (isDown)
		{
			Base.GetInit().GetWindow("Panel-AinShop").SetActive(false);
			Base.GetInit().GetScene("AinShop-Scene").SetActive(false);
			
			Base.GetInit().GetWindow("Panel-ShopRefit").SetActive(true);
			Base.GetInit().GetWindow("Panel-ShopRefit").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		}
	}
}
