/*
 * Rewrites the money, gem and power labels every frame from PlayerHelper, so they follow any
 * change without events. Power is shown as current/max.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;     // 使用【 JObject类 】需要引用该命名空间

public class PlayerWindow : MonoBehaviour {

    public GameObject m_MoneyLabel;
    public GameObject m_GemLabel;
    public GameObject m_PowerLabel;

	void Update()
	{
        m_MoneyLabel.GetComponent<UILabel>().text = string.Format("{0}", Singleton<PlayerHelper>.InStance().GetMoney());
        m_GemLabel.GetComponent<UILabel>().text   = string.Format("{0}", Singleton<PlayerHelper>.InStance().GetGem());

        m_PowerLabel.GetComponent<UILabel>().text = string.Format("{0}/{1}", Singleton<PlayerHelper>.InStance().GetPower(), Singleton<PlayerHelper>.InStance().GetPowerMax());
	}
}
