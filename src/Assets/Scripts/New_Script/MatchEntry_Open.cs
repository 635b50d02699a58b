/*
 * Toggles a drop-down menu between its down and up animations on each click, tracking the state in
 * m_bDown, and advances the theme cover panel. The menu entries call OneVsOne_Open or Match_Open,
 * both of which leave the world map through ToWindow.
 */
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
	
	/// <summary>
	/// Clears only the flag; no animation is played.
	/// </summary>
	void Reset()
	{
		m_bDown = false;
	}
	
	// 下拉菜单: 1v1 与 大赛
	void OneVsOne_Open()
	{
		ToWindow("Panel-1v1-Entry");
		Base.GetInit().GetWindow("Panel-PrizeTip-1v1").SetActive(true);
		Base.GetInit().GetWindow("Panel-PrizeTip-1v1").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
	}
	
	void Match_Open()
	{
		ToWindow("Panel-MatchEntryWindow");
	}
	
	/// <summary>
	/// Plays up and clears m_bDown so the flag matches the collapsed menu. It then hides the world
	/// map, sends DeleteLevel, and opens and resets the named window.
	/// </summary>
	void ToWindow(string strName)
	{
		m_bDown = false;
		GetComponent<Animator>().Play("up");
		Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);
		Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetWindow(strName).SetActive(true);
		Base.GetInit().GetWindow(strName).SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
	}
}
