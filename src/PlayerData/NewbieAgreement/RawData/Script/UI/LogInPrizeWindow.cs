/*
 * Drives the daily login prize panel. OnEnable pushes each day's attend entry to the matching
 * element, and GetPrize hides the panel and asks for the reward. A response result of 2 shows the
 * granted item and deletes the panel; any other result is shown as a notice.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class LogInPrizeWindow : MonoBehaviour {
    public GameObject m_Label_Title;
    public GameObject m_Label_Tip_0;
    public GameObject m_Label_Tip_1;
    public GameObject m_Label_GetPrize;

    public List<GameObject> m_Element_List = new List<GameObject>();

	// Use this for initialization
	void Start () {
        m_Label_Title.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50539);
        m_Label_Tip_0.GetComponent<UILabel>().text = string.Empty;
        m_Label_Tip_1.GetComponent<UILabel>().text = "连续登陆7天可获得“武媚娘套装”";
        m_Label_GetPrize.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50541);
	}
    void OnEnable()
    {
        for(int i=0;i<m_Element_List.Count;++i)
        {
            // Element i receives mAttendCtx[i], so mAttendCtx needs at least as many entries as
            // m_Element_List.
            m_Element_List[i].SendMessage("SetData", DailyAttendHelper.InStance().mAttendCtx[i], SendMessageOptions.DontRequireReceiver);
        }
    }    
    void GetPrize()
    {
        // The panel is hidden before the request is sent, so it stays hidden even when the
        // response reports a failure.
        Base.GetInit().GetWindow("Panel-LogInPrize").SetActive(false);
        DailyAttendHelper.InStance().OnAskAttend(delegate(JObject resp)
        {
            int lResult = (int)resp["result"];            
            Debug.Log("领取 7 天奖励" + lResult);
            if (lResult == 2)					//登入成功!
            {
                int type = (int)resp["type"];
                int num = (int)resp["num"];
                ItemDesc itemDesc = new ItemDesc();
                itemDesc.type = type;
                // The item is built from the response's type and num with a second parameter of 1,
                // the same way each day element builds its own preview.
                itemDesc.FillParam(num, 1);
                GameData.ShowItemGet(itemDesc);
                Base.GetInit().DeleteWindow("Panel-LogInPrize");
            }
            else
            {
                GameData.ShowNotice(lResult);
            }
        });
    }
}
