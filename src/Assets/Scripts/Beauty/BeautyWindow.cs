/*
 * Runs a paged make-up picker with three categories chosen by index: 0 eyes, 1 mouth and 2 tattoo.
 * Start creates a fixed pool of 30 cells laid out as pages of 8 under m_PosObj, and Reset fills
 * them from the chosen category's names and hides the rest. Paging moves a target position by one
 * page width; drag and press messages set a live offset that Update follows while dragging and
 * eases away from after release. Every page change is pushed to the page label as SetPage.
 */
using UnityEngine;
using System.Collections.Generic;


public class BeautyWindow : MonoBehaviour
{
    public GameObject m_Title_Label = null;
    public List<GameObject> m_SelectOn = new List<GameObject>();

    private int m_nType = 0;

    private List<string> m_Eye_NameList = new List<string>();
    private List<string> m_Mouth_NameList = new List<string>();
    private List<string> m_Tattoo_NameList = new List<string>();

    public GameObject m_Element_Prefab;
    private List<GameObject> m_ElementList = new List<GameObject>();

    /// <summary>
    /// Layout values are multiplied by 0.001041667 before use, so -480 becomes -0.5, 254.4 about
    /// 0.265 and 324 about 0.3375.
    /// </summary>
    private float m_ftLeft = -480;
    private float m_ftTop = -195;
    private float m_ftHSpace = 254.4f;
    private float m_ftVSpace = 324;

    public GameObject m_PosObj = null;
    /// <summary>
    /// Pool size; a category with more names than this shows only the first 30.
    /// </summary>
    private int m_nElementNum = 30;
    private int m_nElementNumPerPage = 8;

    public GameObject m_PageLabel = null;
    /// <summary>
    /// Resting position of the pages; each page change moves it by 1080 * 0.001041667, about 1.125.
    /// </summary>
    private Vector3 m_vDestPos = Vector3.zero;
    private int m_nCurPageNum = 1;
    private int m_nMaxPageNum = 1;
    /// <summary>
    /// Horizontal drag offset in world units; while its size exceeds 0.01 it overrides the easing
    /// in Update.
    /// </summary>
    private float m_ftDragDistance = 0;
    // Use this for initialization
    void Start()
    {
        m_Title_Label.GetComponent<UILabel>().text = "化妆间";

        float left = m_ftLeft * 0.001041667f;
        float top = m_ftTop*0.001041667f;
        float hspace = m_ftHSpace*0.001041667f;
        float vspace = m_ftVSpace*0.001041667f;
        int nNum = 0;

        // The anchor is placed at the grid's top-left before cells are parented, so each cell
        // keeps its offset from it.
        m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f,0);
        for (int i = 0; i < m_nElementNum; i++)
        {
            // Four columns and, with 8 per page, two rows. Example: cell 9 is the second cell of
            // page 2, at x = left + 1.125 + hspace and y = top.
            GameObject pObj = (GameObject)Instantiate(m_Element_Prefab, new Vector3(left + (nNum%4) * hspace, top - (nNum / 4) * vspace, 0), Quaternion.identity);
            pObj.transform.parent = m_PosObj.transform;
            m_ElementList.Add(pObj);
            nNum++;
            // After every 8 cells the column start shifts one page right and nNum restarts,
            // beginning the next page's grid.
            if (nNum == m_nElementNumPerPage)
            {
                nNum = 0;
                left += 1080 * 0.001041667f;
            }
        }
        // First show uses category 0.
        Reset(m_nType);
    }
    void Update()
    {
        Vector3 v = m_PosObj.transform.position;
        // While dragging, the anchor sits exactly at the target plus the drag; once the offset is
        // cleared it moves toward the target at 3 units per second.
        if (Mathf.Abs(m_ftDragDistance) > 0.01f)
        {
            v = m_vDestPos;
            v.x += m_ftDragDistance;
        }
        else
        {
            v = Vector3.MoveTowards(v, m_vDestPos, Time.deltaTime * 3.0f);
        }
        m_PosObj.transform.position = v;
    }
 
    private void InitData()
   	{
		// Clearing first keeps repeated Reset calls from doubling the lists, which get 13 eye, 13
		// mouth and 7 tattoo names; list order becomes each entry's nID.
		m_Eye_NameList.Clear();
		m_Mouth_NameList.Clear();
		m_Tattoo_NameList.Clear();		
		string eye_1=Singleton<LanguageHelper>.InStance().FindLanguage(50369);
		string eye_2=Singleton<LanguageHelper>.InStance().FindLanguage(50370);
		string eye_3=Singleton<LanguageHelper>.InStance().FindLanguage(50371);
		string eye_4=Singleton<LanguageHelper>.InStance().FindLanguage(50372);
		string eye_5=Singleton<LanguageHelper>.InStance().FindLanguage(50373);
		string eye_6=Singleton<LanguageHelper>.InStance().FindLanguage(50374);
		string eye_7=Singleton<LanguageHelper>.InStance().FindLanguage(50375);
		string eye_8=Singleton<LanguageHelper>.InStance().FindLanguage(50376);
		string eye_9=Singleton<LanguageHelper>.InStance().FindLanguage(50377);
		string eye_10=Singleton<LanguageHelper>.InStance().FindLanguage(50378);
		string eye_11=Singleton<LanguageHelper>.InStance().FindLanguage(50379);
		string eye_12=Singleton<LanguageHelper>.InStance().FindLanguage(50380);
		string eye_13=Singleton<LanguageHelper>.InStance().FindLanguage(50381);
		m_Eye_NameList.Add(eye_1);////代替拉取字符串资源代码的eye_1
		m_Eye_NameList.Add(eye_2);////代替拉取字符串资源代码的eye_2
		m_Eye_NameList.Add(eye_3);////代替拉取字符串资源代码的eye_3
		m_Eye_NameList.Add(eye_4);////代替拉取字符串资源代码的eye_4
		m_Eye_NameList.Add(eye_5);////代替拉取字符串资源代码的eye_5
		m_Eye_NameList.Add(eye_6);////代替拉取字符串资源代码的eye_6
		m_Eye_NameList.Add(eye_7);////代替拉取字符串资源代码的eye_7
		m_Eye_NameList.Add(eye_8);////代替拉取字符串资源代码的eye_8
		m_Eye_NameList.Add(eye_9);////代替拉取字符串资源代码的eye_9
		m_Eye_NameList.Add(eye_10);////代替拉取字符串资源代码的eye_10
		m_Eye_NameList.Add(eye_11);////代替拉取字符串资源代码的eye_11
		m_Eye_NameList.Add(eye_12);////代替拉取字符串资源代码的eye_12
		m_Eye_NameList.Add(eye_13);////代替拉取字符串资源代码的eye_13
		string mouth_1=Singleton<LanguageHelper>.InStance().FindLanguage(50382);
		string mouth_2=Singleton<LanguageHelper>.InStance().FindLanguage(50383);
		string mouth_3=Singleton<LanguageHelper>.InStance().FindLanguage(50384);
		string mouth_4=Singleton<LanguageHelper>.InStance().FindLanguage(50385);
		string mouth_5=Singleton<LanguageHelper>.InStance().FindLanguage(50386);
		string mouth_6=Singleton<LanguageHelper>.InStance().FindLanguage(50387);
		string mouth_7=Singleton<LanguageHelper>.InStance().FindLanguage(50388);
		string mouth_8=Singleton<LanguageHelper>.InStance().FindLanguage(50389);
		string mouth_9=Singleton<LanguageHelper>.InStance().FindLanguage(50390);
		string name_10=Singleton<LanguageHelper>.InStance().FindLanguage(50391);
		string attr_11=Singleton<LanguageHelper>.InStance().FindLanguage(50392);
		string head_1=Singleton<LanguageHelper>.InStance().FindLanguage(50393);
		string head_2=Singleton<LanguageHelper>.InStance().FindLanguage(50394);
		m_Mouth_NameList.Add(mouth_1);////代替拉取字符串资源代码的mouth_1
		m_Mouth_NameList.Add(mouth_2);////代替拉取字符串资源代码的mouth_2
		m_Mouth_NameList.Add(mouth_3);////代替拉取字符串资源代码的mouth_3
		m_Mouth_NameList.Add(mouth_4);////代替拉取字符串资源代码的mouth_4
		m_Mouth_NameList.Add(mouth_5);////代替拉取字符串资源代码的mouth_5
		m_Mouth_NameList.Add(mouth_6);////代替拉取字符串资源代码的mouth_6
		m_Mouth_NameList.Add(mouth_7);////代替拉取字符串资源代码的mouth_7
		m_Mouth_NameList.Add(mouth_8);////代替拉取字符串资源代码的mouth_8
		m_Mouth_NameList.Add(mouth_9);////代替拉取字符串资源代码的mouth_9
		m_Mouth_NameList.Add(name_10);////代替拉取字符串资源代码的name_10
		m_Mouth_NameList.Add(attr_11);////代替拉取字符串资源代码的attr_11
		m_Mouth_NameList.Add(head_1);////代替拉取字符串资源代码的head_1
		m_Mouth_NameList.Add(head_2);////代替拉取字符串资源代码的head_2
		string tattoo_1=Singleton<LanguageHelper>.InStance().FindLanguage(50395);
		string tattoo_2=Singleton<LanguageHelper>.InStance().FindLanguage(50396);
		string tattoo_3=Singleton<LanguageHelper>.InStance().FindLanguage(50397);
		string tattoo_4=Singleton<LanguageHelper>.InStance().FindLanguage(50398);
		string tattoo_5=Singleton<LanguageHelper>.InStance().FindLanguage(50399);
		string tattoo_6=Singleton<LanguageHelper>.InStance().FindLanguage(50400);
		string tattoo_7=Singleton<LanguageHelper>.InStance().FindLanguage(50401);

		m_Tattoo_NameList.Add(tattoo_1);////代替拉取字符串资源代码的tattoo_1
		m_Tattoo_NameList.Add(tattoo_2);////代替拉取字符串资源代码的tattoo_2
		m_Tattoo_NameList.Add(tattoo_3);////代替拉取字符串资源代码的tattoo_3
		m_Tattoo_NameList.Add(tattoo_4);////代替拉取字符串资源代码的tattoo_4
		m_Tattoo_NameList.Add(tattoo_5);////代替拉取字符串资源代码的tattoo_5
		m_Tattoo_NameList.Add(tattoo_6);////代替拉取字符串资源代码的tattoo_6
		m_Tattoo_NameList.Add(tattoo_7);////代替拉取字符串资源代码的tattoo_7
	}
    private void SetSelectFlag(int nIndex)
    {
        // The selected tab loses its collider so it cannot be clicked again, and every other tab
        // gets its collider back.
        for (int i = 0; i < m_SelectOn.Count; i++)
        {
            if (nIndex == i)
            {
                m_SelectOn[i].GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                m_SelectOn[i].GetComponent<BoxCollider>().enabled = true;
            }
            // Turning each tab off and on runs its OnDisable and OnEnable handlers.
            m_SelectOn[i].SetActive(false);
            m_SelectOn[i].SetActive(true);
        }
    }

    private void Reset(int nType)
    {
        // Returns to page 1 and stops any easing by setting the target to the current position.
        m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, m_ftTop * 0.001041667f, 0);
        m_vDestPos = m_PosObj.transform.position;

        InitData();
        m_nType = nType;

        SetSelectFlag(m_nType);
        List<Beauty_Info> TempList = new List<Beauty_Info>();
        // Each entry's nID is its index in the list; an unknown type leaves the list empty, so
        // every cell is hidden.
        switch (m_nType)
        {
            case 0:
                {
                    for (int i = 0; i < m_Eye_NameList.Count; i++)
                    {
                        Beauty_Info pInfo;
                        pInfo = new Beauty_Info();
                        pInfo.nType = 0;
                        pInfo.nID = i;
                        pInfo.strName = m_Eye_NameList[i];
                        TempList.Add(pInfo);
                    }
                }
                break;
            case 1:
                {
                    for (int i = 0; i < m_Mouth_NameList.Count; i++)
                    {
                        Beauty_Info pInfo;
                        pInfo = new Beauty_Info();
                        pInfo.nType = 1;
                        pInfo.nID = i;
                        pInfo.strName = m_Mouth_NameList[i];
                        TempList.Add(pInfo);
                    }
                }
                break;
            case 2:
                {
                    for (int i = 0; i < m_Tattoo_NameList.Count; i++)
                    {
                        Beauty_Info pInfo;
                        pInfo = new Beauty_Info();
                        pInfo.nType = 2;
                        pInfo.nID = i;
                        pInfo.strName = m_Tattoo_NameList[i];
                        TempList.Add(pInfo);
                    }
                }
                break;
            default:
                break;
        }
        // One cell per entry is shown and the rest hidden; 13 mouth names leave cells 13 to 29
        // hidden.
        for (int i = 0; i < m_ElementList.Count; i++)
        {
            if (i >= TempList.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetBeautyData", TempList[i], SendMessageOptions.DontRequireReceiver);
            }
        }
        // Page count is entries over 8 rounded up, at least 1: 13 gives 2, 7 gives 1, and 0 gives
        // 1.
        if (TempList.Count % m_nElementNumPerPage == 0)
        {
            m_nMaxPageNum = TempList.Count / m_nElementNumPerPage;
        }
        else
        {
            m_nMaxPageNum = TempList.Count / m_nElementNumPerPage + 1;
        }
        if (m_nMaxPageNum < 1)
        {
            m_nMaxPageNum = 1;
        }
        m_nCurPageNum = 1;
        PageNumInfo info = new PageNumInfo();
        info.nCurPage = m_nCurPageNum;
        info.nMaxPage = m_nMaxPageNum;
        m_PageLabel.SendMessage("SetPage", info, SendMessageOptions.DontRequireReceiver);

    }
    private void DragEvent(Vector2 delta)
    {
        // Turns a pixel drag into a world offset relative to screen height: on a 1080-pixel-tall
        // screen a 108-pixel drag adds 0.2.
        m_ftDragDistance += delta.x / Screen.height * 2;
    }
    private void PressEvent(bool isDown)
    {
        // Acts only on release. A drag past -0.01 turns to the next page and past +0.01 to the
        // previous; either clears the offset, and at the first or last page the anchor just eases
        // back.
        if (!isDown)
        {
            if (m_ftDragDistance < -0.01f)
            {
                m_ftDragDistance = 0;
                if (m_nCurPageNum < m_nMaxPageNum)
                {
                    m_nCurPageNum++;
                    m_vDestPos.x -= 1080 * 0.001041667f;
                }
            }
            else if(m_ftDragDistance > 0.01f)
            {
                m_ftDragDistance = 0;
                if (m_nCurPageNum > 1)
                {
                    m_nCurPageNum--;
                    m_vDestPos.x += 1080 * 0.001041667f;
                }
            }
            // Published even when nothing changed; a release within 0.01 of zero keeps the small
            // offset and changes no page.
            PageNumInfo info = new PageNumInfo();
            info.nCurPage = m_nCurPageNum;
            info.nMaxPage = m_nMaxPageNum;
            m_PageLabel.SendMessage("SetPage", info, SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// Button paging with the same bounds as a swipe; the label is refreshed even when already on
    /// the last page.
    /// </summary>
    private void PageNumAdd()
    {
        if (m_nCurPageNum < m_nMaxPageNum)
        {
            m_nCurPageNum++;
            m_vDestPos.x -= 1080 * 0.001041667f;
        }
        PageNumInfo info = new PageNumInfo();
        info.nCurPage = m_nCurPageNum;
        info.nMaxPage = m_nMaxPageNum;
        m_PageLabel.SendMessage("SetPage", info, SendMessageOptions.DontRequireReceiver);
    }

    private void PageNumReduce()
    {
        if (m_nCurPageNum > 1)
        {
            m_nCurPageNum--;
            m_vDestPos.x += 1080 * 0.001041667f;
        }
        PageNumInfo info = new PageNumInfo();
        info.nCurPage = m_nCurPageNum;
        info.nMaxPage = m_nMaxPageNum;
        m_PageLabel.SendMessage("SetPage", info, SendMessageOptions.DontRequireReceiver);
    }
}
