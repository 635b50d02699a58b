using UnityEngine;

public class MatchEntry_Open : MonoBehaviour 
{
	bool m_bDown = false;
	
	void OnClick()
	{
		if (m_bDown)
		{
			m_bDown = false;
			GetComponent<Animator>().Play("up");
		}
		else
		{
			m_bDown = true;
			GetComponent<Animator>().Play("down");
		}
		
		Base.GetInit().GetWindow("Panel-Cover-ToTheme").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
	}
	
	void Reset()
	{
		m_bDown = false;
	}
}
