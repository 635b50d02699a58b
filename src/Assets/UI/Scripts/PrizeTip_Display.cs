/*
 * Fills five labels on start with fixed gem rewards for ranking bands, from first place down to
 * places eleven to thirty. The text is written in code rather than taken from the language table.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;     // 使用【 JObject类 】需要引用该命名空间

public class PrizeTip_Display : MonoBehaviour {

    public GameObject m_Label_Info_0;
    public GameObject m_Label_Info_1;
    public GameObject m_Label_Info_2;
    public GameObject m_Label_Info_3;
    public GameObject m_Label_Info_4;

    // Use this for initialization
    void Start () {
        // ---------- 初始化 文字 ----------
        m_Label_Info_0.GetComponent<UILabel>().text = "第一名奖励 50 宝石";
        m_Label_Info_1.GetComponent<UILabel>().text = "第二名奖励 40 宝石";
        m_Label_Info_2.GetComponent<UILabel>().text = "第三名奖励 30 宝石";
        m_Label_Info_3.GetComponent<UILabel>().text = "第四~十名奖励 20 宝石";
        m_Label_Info_4.GetComponent<UILabel>().text = "第十一~三十名奖励 10 宝石";
    }
}
