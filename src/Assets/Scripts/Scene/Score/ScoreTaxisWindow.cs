/*
 * Builds a fixed pool of 50 ranking rows under m_PosObj, each one step lower than the last, and
 * fills them from m_Data. Reset clears the data and restores the origin and scroll limits, which
 * go out as SetMinTop, SetDest_Y and ResetForce messages to components on this object. It then
 * requests the ranking over HTTP. A result code of 2 turns the ranking array into TaxisData
 * entries, sent as SetData to the "Panel-Theme-Taxis" window; SetData stores them and refreshes
 * the rows. RefreshElement sends SetMaxTop, derived from the entry count and eight rows per page,
 * then shows one row per entry and hides the rest.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

public class ScoreTaxisWindow : MonoBehaviour
{
    public GameObject m_Title_Label;



    public GameObject m_Element_Prefab;
    public GameObject m_PosObj;
    /// <summary>
    /// SetData replaces this list as a whole; only the first m_nElementNum entries ever get a row.
    /// </summary>
    private List<WeekTaxisWindow.TaxisData> m_Data = new List<WeekTaxisWindow.TaxisData>();

    private List<GameObject> m_ElementList = new List<GameObject>();
    /// <summary>
    /// Layout values are multiplied by 0.001041667 before use, so -440 becomes about -0.458 and the
    /// 130 spacing about 0.135.
    /// </summary>
    private float m_ftLeft = -440;
    private float m_ftTop = 570;
    private float m_ftVSpace = 130;
    /// <summary>
    /// The pool is created once in Start, so data past this count is never shown.
    /// </summary>
    private int m_nElementNum = 50;
    private int m_nElementNumPerPage = 8;
    private float m_ftMinTop;
    private float m_ftMaxTop;
    private float m_ftDest_Y;

	void Start ()
	{
	    m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50649);



	    var posLeft = m_ftLeft * 0.001041667f;
	    var posTop = m_ftTop * 0.001041667f;

        var vSpace = m_ftVSpace * 0.001041667f;


        m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f,
            m_ftTop * 0.001041667f, 0);

        m_ftMinTop = m_ftTop * 0.001041667f;

        SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
        m_ftDest_Y = m_ftTop * 0.001041667f;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);


        for (var i = 0; i < m_nElementNum; i++)
        {
            // Each row goes one step (about 0.135) below the previous one, so row i sits i steps
            // below the top.
            var ele = Instantiate(m_Element_Prefab, new Vector3(posLeft, posTop, 0), Quaternion.identity) as GameObject;
            ele.transform.parent = m_PosObj.transform;

            // Indexes start at 1 so they can be shown directly as ranks.
            ele.SendMessage("SetIndex", i + 1, SendMessageOptions.DontRequireReceiver);

            posTop -= vSpace;
            m_ElementList.Add(ele);
        }

        RefreshElement();
	}

    void Reset()
    {
        m_Data.Clear();

        // Puts the row container back at the origin Start used.
        m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f,
            m_ftTop * 0.001041667f, 0);

        m_ftMinTop = m_ftTop * 0.001041667f;

        SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);
        m_ftDest_Y = m_ftTop * 0.001041667f;
        SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);

        SendMessage("ResetForce", SendMessageOptions.DontRequireReceiver);




        // RefreshElement is not called here, so the rows keep their old text until SetData
        // arrives.
        Taxis_Theme();
    }

    void Taxis_Theme()
    {
        CSAskCompetitionRanking info = new CSAskCompetitionRanking();
        
        info.uid = Singleton<PlayerHelper>.InStance().mUID;
        

        UnityHttpHelper.InStance().Post(info, 10000,
            respctx =>
            {
                int result = (int)respctx["result"];
                int myrank = (int)respctx["mineranking"];
                DebugLogManager.Log("请求排行榜数据操作结果:" + result + " 个人排名:" + myrank);

                // Any other result code goes to GameData.ShowNotice, and the rows stay as they
                // were.
                if (result == 2)
                {
                    List<WeekTaxisWindow.TaxisData> data = new List<WeekTaxisWindow.TaxisData>();

                    JArray values = JArray.Parse(respctx["ranking"].ToString());
                    for (int i = 0; i < values.Count; i++)
                    {
                        WeekTaxisWindow.TaxisData info1;
                        info1 = new WeekTaxisWindow.TaxisData();

                        info1.strUid = (string)values[i]["uid"];
                        info1.strName = (string)values[i]["name"];
                        info1.nScore = (int)values[i]["score"];



                        data.Add(info1);
                    }


                    // The list is delivered by window name rather than straight to this component.
                    Base.GetInit().GetWindow("Panel-Theme-Taxis").SendMessage("SetData", data, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    GameData.ShowNotice(result);
                }
            });

       
    }

    void SetData(List<WeekTaxisWindow.TaxisData> data)
    {
        m_Data = data;
        RefreshElement();
    }

    void RefreshElement()
    {
        // The upper limit grows one step per entry beyond a page. With 20 entries it is min plus
        // 12 × 0.135, about 1.625; with 8 or fewer it falls to or below min and is clamped.
        m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * (m_Data.Count - m_nElementNumPerPage);
        if (m_ftMaxTop < m_ftMinTop)
        {
            m_ftMaxTop = m_ftMinTop;
        }

        SendMessage("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);


        // The loop runs over the pool, not the data, so rows past m_Data.Count are hidden.
        for (var i = 0; i < m_ElementList.Count; i++)
        {
            if (i >= m_Data.Count){
                m_ElementList[i].SetActive(false);
                continue;
            }

            m_ElementList[i].SetActive(true);
            m_ElementList[i].SendMessage("SetTaxisData", m_Data[i], SendMessageOptions.DontRequireReceiver);
        }
	}
}
