using UnityEngine;

// 商业街场景 (Street-Scene): 女孩走进商业街后转盘可以开始, 走出后回到商业街列表
public class StreetScene : MonoBehaviour
{
	/// <summary>
	/// Relays the girl's entry and exit: entering shows the dial button, and leaving hides the dial
	/// and reopens the street panel.
	/// </summary>
	void GirlGetIn()
	{
		Base.GetInit().GetWindow("Panel-Dial").SendMessage("ShowButton", SendMessageOptions.DontRequireReceiver);
	}

	void GirlGetOut()
	{
		Base.GetInit().GetWindow("Panel-Dial").SetActive(false);
		Base.GetInit().GetWindow("Panel-Street").SetActive(true);
	}
}
