using UnityEngine;

public class MessageCenter_Close : MonoBehaviour 
{
	void OnClick()
	{
	}
}
