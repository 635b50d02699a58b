/*
 * Sends Price_Add with m_bAdd to Panel-CheckConfirm once per click and, while the button is held,
 * repeatedly after an initial delay.
 */
using UnityEngine;

public class CheckPrice_Add_Or_Reduce : MonoBehaviour 
{
	public bool m_bAdd = false;
	
	bool m_bPress = false;
	float m_ftLastTriggerTime = 0;
	
	void Start()
	{
		
	}
	
	void Update()
	{
		if (m_bPress)
		{
			// Repeats at most every 0.05 s. Because OnPress sets the last trigger 1 s ahead, the
			// first repeat comes about 1.05 s after the press: pressed at t=10, repeats begin just
			// after t=11.05.
			if (m_ftLastTriggerTime + 0.05f < Time.time)
			{
				m_ftLastTriggerTime = Time.time;
				Base.GetInit().GetWindow("Panel-CheckConfirm").SendMessage("Price_Add", m_bAdd, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-CheckConfirm").SendMessage("Price_Add", m_bAdd, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnPress( bool isDown )
	{
		m_bPress = isDown;
		
		if (isDown)
		{
			m_ftLastTriggerTime = Time.time + 1;
		}
	}
	
}
