/*
 * On each enable, sets the sprite named after the player's VIP level; Close only hides the panel.
 */
using UnityEngine;

public class VipEntryWindow : MonoBehaviour
{
	//从哪里打开的 (EVipEntryEmit)
	public static int m_nSrc;

	public GameObject m_CurVipLv;

	//激活时刷新当前VIP等级
	void OnEnable()
	{
		m_CurVipLv.GetComponent<UISprite>().spriteName = string.Format("{0}", Singleton<PlayerHelper>.InStance().mVipLev);
	}

	void Close()
	{
		gameObject.SetActive(false);
	}
}
