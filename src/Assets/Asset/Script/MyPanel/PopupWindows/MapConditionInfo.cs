/*
 * Sets a label, when the object starts, to the unlock condition of the player's current map, or
 * empties it if that map isn't found.
 */
using UnityEngine;

public class MapConditionInfo : MonoBehaviour {
	public GameObject m_Label_Info;

	// Use this for initialization
	void Start () {
		ShowMapInfo();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ShowMapInfo() {
		MissionMap temp = MapHelper.InStance().FindMissionMap(PlayerHelper.InStance().nMap);

		if (temp == null)
		{
			m_Label_Info.GetComponent<UILabel>().text = string.Empty;
			return;
		}

		string str = string.Empty;
		// Cases 1 to 4 differ only in the grade word (A, S, SS, SSS) and case 5 counts clothes,
		// each using nPassVal. Other values leave str empty.
		switch (temp.nPassCondition)
		{
		case 1:
			str += "领取条件：解锁下一关地图，需要达成";
			str += string.Format("{0}", temp.nPassVal);
			str += "个A评价";
			break;
		case 2:
			str += "领取条件：解锁下一关地图，需要达成";
			str += string.Format("{0}", temp.nPassVal);
			str += "个S评价";
			break;
		case 3:
			str += "领取条件：解锁下一关地图，需要达成";
			str += string.Format("{0}", temp.nPassVal);
			str += "个SS评价";
			break;
		case 4:
			str += "领取条件：解锁下一关地图，需要达成";
			str += string.Format("{0}", temp.nPassVal);
			str += "个SSS评价";
			break;
		case 5:
			str += "领取条件：解锁下一关地图，需要收集";
			str += string.Format("{0}", temp.nPassVal);
			str += "件衣服";
			break;
		default:
			break;
		}
		// This assignment replaces whatever the switch built, so every found map shows this same
		// fixed text.
		str = "解锁下一关地图，并达成当前地图关卡全部为S评价。";
		m_Label_Info.GetComponent<UILabel>().text = str;
	}
}
