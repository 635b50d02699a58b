using UnityEngine;

public class ChangeGirlBG : MonoBehaviour 
{
	void OnClick()
	{
	}
}
