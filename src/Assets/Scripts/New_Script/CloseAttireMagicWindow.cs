using UnityEngine;

public class CloseAttireMagicWindow : MonoBehaviour 
{
	void OnClick()
	{
	}
}
