/*
 * Fills the theme contest prize tip. The first label is fixed text, and the other three show the
 * three session prizes of competition theme 1 from its table. If theme 1 is not found, the method
 * returns early and those three labels keep whatever text they already had.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;     // 使用【 JObject类 】需要引用该命名空间

public class PrizeTip_Theme : MonoBehaviour {

    public GameObject m_Label_Info_0;
    public GameObject m_Label_Info_1;
    public GameObject m_Label_Info_2;
    public GameObject m_Label_Info_3;

    // Use this for initialization
    void Start () {
        // ---------- 初始化 文字 ----------
        m_Label_Info_0.GetComponent<UILabel>().text = "前10名可获得随机五星级服装一件哦，机不可失，失不再来。";

        // ----- 第一主题，对应配表 -----
        CompetitionThemeDetail competThemeDetail = Singleton<CompetitionThemeTleHelper>.InStance().FindCompetTheme(1);
        if (null == competThemeDetail)
        {
            return;
        }

        m_Label_Info_1.GetComponent<UILabel>().text = string.Format("完成第三关奖励 {0} 金币", competThemeDetail.mSessionPrize[0]);
        m_Label_Info_2.GetComponent<UILabel>().text = string.Format("完成第六关奖励 {0} 金币", competThemeDetail.mSessionPrize[1]);
        m_Label_Info_3.GetComponent<UILabel>().text = string.Format("完成第十关奖励 {0} 宝石", competThemeDetail.mSessionPrize[2]);
    }
}
