/*
 * Asks the player to spend m_nCost units of material 76 to join a theme. On confirm, it either
 * deducts the cost and switches from the theme list to the theme panels, or shows a not-enough
 * notice.
 */
using UnityEngine;

public class StarCostWindow : MonoBehaviour {
	
	public GameObject	m_Info_Label;
	
	#region 显示数据
	
	private int m_nCost = 5;
	
	#endregion
	
	private void Reset()
	{
		string str = string.Format("需要花费 {0} 个星星素材，\n你确定要参加吗？",m_nCost);
		m_Info_Label.GetComponent<UILabel>().text = str;
	}
	
	private void Cost_Confirm()
	{
		GameObject ui = GameObject.FindWithTag("UI");
		// A missing depot entry counts as zero, so with the default cost of 5 the confirm path
		// needs at least 5 on hand.
		int nNum = 0;
		LadiesAsset starInfo = Singleton<MaterialDepotHelper>.InStance().FindMaterial(76);
		if (starInfo != null)
		{
			nNum = starInfo.num;
		}
		if (nNum >= m_nCost)
		{
			// The deduction is made through AddMaterial with a negative amount, before any theme
			// panel opens.
			Singleton<MaterialDepotHelper>.InStance().AddMaterial(76,-m_nCost);
			Base.GetInit().GetWindow("Panel-StarCostWindow").SetActive(false);
			Base.GetInit().GetWindow("Panel-Attire-Theme").SetActive(false);
			ui.SendMessage("ResetThemeProgress",SendMessageOptions.DontRequireReceiver);
			Base.GetInit().GetWindow("Panel-Theme-BG").SetActive(true);
			Base.GetInit().GetWindow("Panel-Theme-BG").SendMessage("Reset",new AvtData(),SendMessageOptions.DontRequireReceiver);
			Base.GetInit().GetWindow("Panel-Theme-UI").SetActive(true);
			Base.GetInit().GetWindow("Panel-Theme-UI").SendMessage("Reset",EUI_Type.Theme,SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset","星星素材不够，不能参加啊！\n(星星可以在商城购买)",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
}
