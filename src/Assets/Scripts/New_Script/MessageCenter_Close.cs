using UnityEngine;

public class MessageCenter_Close : MonoBehaviour 
{
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-MessageCenter").SetActive(false);
	}
}
