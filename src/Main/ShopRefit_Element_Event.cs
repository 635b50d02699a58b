/*
 * Forwards input from a refit item. A click goes to SelectOne on the root object, while drag and
 * press go to DragEvent and PressEvent on the refit panel, so swiping is handled by the panel
 * rather than by the item.
 */
using UnityEngine;

public class ShopRefit_Element_Event : MonoBehaviour
{
	#region 字段
	
	public  GameObject m_Root;
	
	private GameObject m_UI;
	
	#endregion
	
	#region 事件函数
	private void OnClick()
	{
		m_Root.SendMessage("SelectOne",SendMessageOptions.DontRequireReceiver);
	}
	
	
	private void OnDrag(Vector2 delta)
	{
		if(null == m_UI)
		{
			m_UI = GameObject.FindWithTag("UI");
		}
		Base.GetInit().GetWindow("Panel-ShopRefit").SendMessage("DragEvent", delta,SendMessageOptions.DontRequireReceiver);
		
	}
	
	
	void OnPress(bool isDown)
	{
		if(null == m_UI)
		{
			m_UI = GameObject.FindWithTag("UI");
		}
		Base.GetInit().GetWindow("Panel-ShopRefit").SendMessage("PressEvent", isDown,SendMessageOptions.DontRequireReceiver);
	}
	
	#endregion
}
