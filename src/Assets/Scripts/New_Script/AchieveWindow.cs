/*
 * Builds the achievement list panel and its rows. Start creates one row per achievement key in
 * AchieveHelper, stacked 0.2 units apart under m_PosObj, and then fills them. Reset and a
 * successful prize claim refill the rows by sending SetData with the achievement at each key
 * position. A row's prize button takes clicks only when progress reaches the target and the prize
 * flag is 0. Closing shows the loading cover, and 1.45 s later it deletes this panel and returns
 * to the world map.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

// 成就窗口 (Panel-Achievement): 成就列表与奖励领取, 去套装荣誉, 返回地图
public class AchieveWindow : MonoBehaviour
{
    public GameObject m_Element_Prefab;
    public GameObject m_PosObj;

    List<GameObject> m_ElementList = new List<GameObject>();

    void Start()
    {
        Vector3 v3Pos = m_PosObj.transform.position;
        // Rows are created only here. Achievements added to mAchieves later get no row, and
        // RefreshElement fills only as many rows as exist.
        foreach (int nID in AchieveHelper.InStance().mAchieves.Keys)
        {
            GameObject goElement = (GameObject)Instantiate(m_Element_Prefab, v3Pos, Quaternion.identity);
            goElement.transform.parent = m_PosObj.transform;
            goElement.name = string.Format("element-{0}", m_ElementList.Count);
            goElement.SetActive(true);
            v3Pos.y -= 0.2f;
            m_ElementList.Add(goElement);
        }
        RefreshElement();
    }

    void Reset()
    {
        RefreshElement();
    }

    void RefreshElement()
    {
        // Keys are copied to a list so that row i receives the achievement of the i-th key in
        // enumeration order.
        List<int> listAchieveIDs = new List<int>(AchieveHelper.InStance().mAchieves.Keys);
        for (int i = 0; i < m_ElementList.Count && i < listAchieveIDs.Count; i++)
        {
            m_ElementList[i].SendMessage("SetData", AchieveHelper.InStance().mAchieves[listAchieveIDs[i]], SendMessageOptions.DontRequireReceiver);
        }
    }

    void ToSuitAchieve()
    {
        gameObject.SetActive(false);
        Base.GetInit().GetWindow("Panel-SuitAchieve_Entry").SetActive(true);
        Base.GetInit().GetWindow("Panel-SuitAchieve_Entry").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    void Close()
    {
        SmallLoading.GetInit().Open(5.0f);
        Invoke("ToWorldMap", 1.45f);
    }

    void ToWorldMap()
    {
        Base.GetInit().DeleteWindow("Panel-Achievement");
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }
}

// 成就条目: 名称, 描述, 进度; 完成未领取时可领取奖励
public class Achieve_Element : MonoBehaviour
{
    public GameObject m_Label_Name;
    public GameObject m_Label_Info;
    public GameObject m_Label_Progress;
    public GameObject m_Button_GetPrize;

    Achieve m_Data;

    void SetData(Achieve data)
    {
        m_Data = data;
        m_Label_Name.GetComponent<UILabel>().text = m_Data.strAchieveName;
        m_Label_Info.GetComponent<UILabel>().text = m_Data.strAchieveDesc;
        m_Label_Progress.GetComponent<UILabel>().text = string.Format("{0}/{1}", m_Data.nProgress, m_Data.nAchieveExpParam);
        // With progress 5 of 5 and prize flag 0, the collider is enabled. With 4 of 5, or a flag
        // other than 0, it is disabled and clicks do nothing.
        m_Button_GetPrize.GetComponent<BoxCollider>().enabled = m_Data.nProgress >= m_Data.nAchieveExpParam && 0 == m_Data.status.prize;
    }

    void GetPrize()
    {
        AchieveHelper.InStance().OnAskAchievePrize(m_Data.nAchieveID, (JObject resp) =>
        {
            int nResult = (int)resp["result"];
            if (2 == nResult)
            {
                GameData.ShowItemGet(new ItemDesc() { type = (int)resp["item"]["type"], param = (int)resp["item"]["param"] });
                // Refreshes every row through the panel, so each button state is recomputed from
                // AchieveHelper's current data.
                Base.GetInit().GetWindow("Panel-Achievement").SendMessage("RefreshElement", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                GameData.ShowNotice(nResult);
            }
        });
    }
}
