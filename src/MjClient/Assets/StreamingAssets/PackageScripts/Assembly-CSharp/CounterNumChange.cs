/*
 * On click, asks the counter panel to change the item count up or down, as m_bAdd says.
 */
using UnityEngine;

public class CounterNumChange : MonoBehaviour {
	
	public 				bool 					m_bAdd;
	
	void OnClick(){
		Base.GetInit().GetWindow("Panel-Counter").SendMessage("ItemNumChange",m_bAdd,SendMessageOptions.DontRequireReceiver);
	}
}
