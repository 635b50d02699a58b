/*
 * Fills the mission gift event panel. Start asks MissionGiftHelper for gift data; on a pass result
 * it sets isInit and refreshes, otherwise it shows the notice for the result code. Each enable
 * redraws the day label and prize slots and, once the data has arrived, dresses m_GirlObj in the
 * cloth of every prize. Disabling clears the clothing asset bundles.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuoGuanEvent : MonoBehaviour
{
	public GameObject m_GirlObj;
	public UILabel m_Label_Today;

	public List<GameObject> m_ElementList = new List<GameObject>();
	private bool isInit = false;
	void Start()
	{
		Singleton<MissionGiftHelper>.InStance().OnAskMissionGift((resp) =>
		{
			int result = (int)resp["result"];
			if (result == (int)ERequestResult.Pass)
			{
				// isInit lets ShowGirl run only after the prize data has arrived.
				isInit = true;
				this.OnEnable();
			}
			else
			{
				GameData.ShowNotice(result);
			}
		});
	}

	//激活时刷新界面
	void OnEnable()
	{
		// Enabling can happen before the reply, so RefreshUI then shows whatever prize entries
		// exist, logging and skipping null ones.
		RefreshUI();
		ShowGirl();
	}

	void RefreshUI()
	{
		ActivityCtx act = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_MissionGift);
		if (act == null)
		{
			m_Label_Today.text = "(活动已结束)";
		}
		else
		{
			// flag holds a zero-based day number as text, so "2" displays day 3.
			int today = int.Parse(act.flag);
			today++;
			m_Label_Today.text = "(今日是第";
			m_Label_Today.text += today.ToString();
			m_Label_Today.text += "天)";
		}

		List<MissionGift> goodsList = new List<MissionGift>();
		for (int i = 0; i < Singleton<MissionGiftHelper>.InStance().m_prize.Length; i++)
		{

			if (Singleton<MissionGiftHelper>.InStance().m_prize[i] != null)
			{
				goodsList.Add(Singleton<MissionGiftHelper>.InStance().m_prize[i]);
			}
			else
			{
				Debug.Log("过关有礼数据尚未初始化" + i);
			}
		}
		// Slot i gets prize i and its index; slots beyond the prize count are hidden.
		for (int i = 0; i < m_ElementList.Count; i++)
		{
			if (i >= goodsList.Count)
			{
				m_ElementList[i].SetActive(false);
				continue;
			}
			m_ElementList[i].SetActive(true);
			m_ElementList[i].GetComponent<GuoGuan_Element>().SetData(goodsList[i], i);
		}
	}

	void ShowGirl()
	{
		if (!isInit)
		{
			return;
		}
		if (null != m_GirlObj)
		{
			List<int> lstCloth = new List<int>();
			for (int i = 0; i < Singleton<MissionGiftHelper>.InStance().m_prize.Length; i++)
			{
				lstCloth.Add(Singleton<MissionGiftHelper>.InStance().m_prize[i].cloth);
			}
			AvtData avtData = GameData.ConvertToAvtDataFromArray(lstCloth);
			// Order matters: hide everything, reset with the new outfit, then show; a missing
			// handler is ignored.
			m_GirlObj.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
			m_GirlObj.SendMessage("Reset", avtData, SendMessageOptions.DontRequireReceiver);
			m_GirlObj.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDisable()
	{
		ClothingResManager.GetInit().ClearAllAssetBundle(false);
	}

	void HideGirl()
	{
		if (null != m_GirlObj)
		{
			m_GirlObj.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
		}
	}
}
