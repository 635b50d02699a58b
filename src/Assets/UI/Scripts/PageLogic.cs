/*
 * Shows the page counter as current/max (for example 2/5), then sends UpdateIconInfo upward so
 * parent objects refresh their icons.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;     // 使用【 JObject类 】需要引用该命名空间

public class PageLogic : MonoBehaviour {

    public GameObject m_Page_Label;

    void SetPage(PageNumInfo info)
    {
        m_Page_Label.GetComponent<UILabel>().text = string.Format("{0}/{1}", info.nCurPage, info.nMaxPage);

        SendMessageUpwards("UpdateIconInfo", SendMessageOptions.DontRequireReceiver);
    }
}
