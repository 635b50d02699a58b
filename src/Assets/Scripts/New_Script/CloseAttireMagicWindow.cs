/*
 * On click, deactivates the Panel-AttireMagic window.
 */
using UnityEngine;

public class CloseAttireMagicWindow : MonoBehaviour 
{
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-AttireMagic").SetActive(false);
	}
}
