/*
 * Open shows only the child page at index nPart (a negative index means 0, and one past the last
 * child hides every page), then gives that page's SuitShowing, if it has one, the first running
 * suit activity in enum order.
 */
using UnityEngine;

// 活动中心的福利页: 首充, 月卡, 存钱罐, 过关礼包...各分页是它的子物体, ActivitiesWindow 以 Open(分页) 打开
public class WelfareWindow : MonoBehaviour {

	void Open(int nPart)
	{
		if (nPart < 0)
		{
			nPart = 0;		// 默认第一页
		}
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(i == nPart);
		}

		// 限定套装展示: 正在进行的套装活动
		SuitShowing suit = nPart < transform.childCount ? transform.GetChild(nPart).GetComponent<SuitShowing>() : null;
		for (int t = (int)EAcitivityType.EActivity_Suit_PeopleSings; suit != null && t <= (int)EAcitivityType.EActivity_Suit_Lass; t++)
		{
			if (null != Singleton<ActivitiesHelper>.InStance().FindActivity((EAcitivityType)t))
			{
				suit.SetData((EAcitivityType)t);
				break;
			}
		}
	}
}
