/*
 * Shows a paged exchange grid. Start instantiates a fixed pool of slot objects, six to a page,
 * under m_PosObj. RefreshElement flattens the helper's prize table into one entry per cloth and
 * hands the entries to the pool through SetData. Paging moves a target x position by one page
 * width, and Update either eases m_PosObj toward that target or follows the current drag offset.
 * Update also redraws the countdown to the activity end every frame, and the suit name label
 * follows the current page.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class NewYear_Suit : MonoBehaviour
{
    public GameObject   m_Label_Title;
    public GameObject m_Label_CountDown;
    public GameObject m_Label_SuitName;
    public GameObject m_Label_MaterialNum;
    public GameObject m_Element_Prefab;
    /// <summary>
    /// Filled once in Start; its size caps how many entries RefreshElement can show.
    /// </summary>
    private List<GameObject> m_ElementList = new List<GameObject>();
    public GameObject m_PosObj;
    private ActivityCtx m_Data = new ActivityCtx();
    /// <summary>
    /// Layout values are in UI pixels and are multiplied by ftUIScale to get world units.
    /// </summary>
    private float m_ftLeft = -300;
    private float m_ftTop = 254;
    private float m_ftHSpace = 200.4f;
    private float m_ftVSpace = 285;
    /// <summary>
    /// 30 slots at 6 per page give five pages, each three columns by two rows.
    /// </summary>
    private int m_nElementNum = 30;
    private int m_nElementNumPerPage = 6;
    /// <summary>
    /// Target position that Update eases m_PosObj toward; each page change shifts its x by 960
    /// scaled pixels, which is 1.5 world units.
    /// </summary>
    private Vector3 m_vDestPos = Vector3.zero;
    /// <summary>
    /// Accumulated horizontal drag; while its magnitude is above 0.01, the grid follows it instead
    /// of easing.
    /// </summary>
    private float m_ftDragDistance = 0;
    public GameObject m_Page_Obj;
    private int m_nCurPageNum = 1;
    private int m_nMaxPageNum = 1;
    /// <summary>
    /// Equals 1/640, so 960 pixels become 1.5 world units.
    /// </summary>
    private float ftUIScale = 0.0015625f;
    private List<string> m_SuitName_List = new List<string>();

	// Use this for initialization
	void Start () {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50065);
        
        
        float fLine_First_X = m_ftLeft * ftUIScale;
        float fLine_First_Y = m_ftTop * ftUIScale;
        float fHSpace = m_ftHSpace * ftUIScale;
        float fVSpace = m_ftVSpace * ftUIScale;

        int nIndex = 0;

        m_PosObj.transform.position = new Vector3(m_ftLeft * ftUIScale, m_ftTop * ftUIScale, 0);
        for (int i = 0; i < m_nElementNum; i++) {
            // Slots are placed in world space before parenting. For i = 7 the second page has
            // begun and nIndex is 1, so x = -0.46875 + 1.5 + 0.313125 = 1.344375 and y = 0.396875,
            // on the first row.
            GameObject newObj = (GameObject)GameObject.Instantiate(m_Element_Prefab, new Vector3(fLine_First_X + (nIndex % 3) * fHSpace, fLine_First_Y - (nIndex / 3) * fVSpace, 0),Quaternion.identity);
            // Assigning transform.parent keeps the world position, so each slot's offset from
            // m_PosObj stays fixed and moving m_PosObj moves the whole grid.
            newObj.transform.parent = m_PosObj.transform;
            newObj.name = string.Format("element-{0}", i);
            m_ElementList.Add(newObj);
            nIndex++;
            // After six slots, the column origin moves one page width to the right and the row and
            // column count starts again.
            if (m_nElementNumPerPage == nIndex) {
                nIndex = 0;
                fLine_First_X += 960 * ftUIScale;
            }
        }

        // Unity runs OnEnable before Start, so on the first opening the RefreshElement in OnEnable
        // finds no slots; this call fills them.
        RefreshElement(true);
    }

    // Update is called once per frame
    void Update() {
        Vector3 v = m_PosObj.transform.position;
        // While dragging, the position jumps to the target plus the drag offset. Otherwise it
        // moves toward the target at 3 units per second, so a one-page change of 1.5 units takes
        // half a second.
        if (Mathf.Abs(m_ftDragDistance) > 0.01f) {
            v = m_vDestPos;
            v.x += m_ftDragDistance;
        }
        else {
            v = Vector3.MoveTowards(v, m_vDestPos, Time.deltaTime * 3);
        }
        m_PosObj.transform.position = v; 

        ShowCountDown();
    }

    void ShowCountDown() {
        string warning = string.Empty;
        if (m_Data != null) {
            // The countdown compares the local clock with the activity end stored by OnEnable. If
            // m_Data is null, the label is cleared.
            TimeSpan ts = m_Data.end.Subtract(DateTime.Now);
            warning += Singleton<LanguageHelper>.InStance().FindLanguage(50066);
            warning += string.Format("{0}", ts.Days);
            warning += Singleton<LanguageHelper>.InStance().FindLanguage(50067);
            warning += string.Format("{0}", ts.Hours);
            warning += Singleton<LanguageHelper>.InStance().FindLanguage(50068);
            warning += string.Format("{0}", ts.Minutes);
            warning += Singleton<LanguageHelper>.InStance().FindLanguage(50069);
            warning += string.Format("{0}", ts.Seconds);
            warning += Singleton<LanguageHelper>.InStance().FindLanguage(50070);
        }

        m_Label_CountDown.GetComponent<UILabel>().text = warning;
    }

    void RefreshElement(bool bFirst) {
        // Names are rebuilt together with the entries, so both follow the same key order.
        m_SuitName_List.Clear();

        List<NewYear_Suit_Element.SpringSuitElement> mSpringSuitElelement = new List<NewYear_Suit_Element.SpringSuitElement>();
        // Each prize adds its name once and one entry per cloth, taking the cost at the same
        // index. The cost array therefore needs at least as many items as the cloth array.
        List<int> keys = new List<int>(SpringFestivalHelper.InStance().mSpringPrizeCtx.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            m_SuitName_List.Add(SpringFestivalHelper.InStance().mSpringPrizeCtx[keys[i]].name);
            for (int j = 0; j < SpringFestivalHelper.InStance().mSpringPrizeCtx[keys[i]].cloth.Length; j++)
            {
                NewYear_Suit_Element.SpringSuitElement newElement = new NewYear_Suit_Element.SpringSuitElement();
                newElement.nSuit = SpringFestivalHelper.InStance().mSpringPrizeCtx[keys[i]].id;
                newElement.nAttire = SpringFestivalHelper.InStance().mSpringPrizeCtx[keys[i]].cloth[j];
                newElement.nCost = SpringFestivalHelper.InStance().mSpringPrizeCtx[keys[i]].cost[j];
                mSpringSuitElelement.Add(newElement);
            }
        }
        // The page count is computed from all entries, even when there are more entries than the
        // pool holds.
        ResetPage(mSpringSuitElelement.Count,bFirst);
        for (int i = 0; i < m_ElementList.Count; i++) {
            // Slots past the last entry are hidden, and entries beyond the pool size are never
            // shown.
            if (i >= mSpringSuitElelement.Count) {
                m_ElementList[i].SetActive(false);
            }
            else {
                m_ElementList[i].SetActive(true);
                m_ElementList[i].SendMessage("SetData", mSpringSuitElelement[i], SendMessageOptions.DontRequireReceiver);
            }
        }

        ShowSuitName();

        int nHas = 0;
        LadiesAsset ctx = Singleton<MaterialDepotHelper>.InStance().FindMaterial(84);
        if (ctx != null) {
            nHas = ctx.num;
        }
        m_Label_MaterialNum.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50071);
        m_Label_MaterialNum.GetComponent<UILabel>().text += string.Format("{0}", nHas);
    }

    void ShowSuitName() {
        // Page N shows the name at index N-1, so there is one name per page in key order. A page
        // with no matching name shows an empty label.
        int index = m_nCurPageNum - 1;
        if(index>=0 && index<m_SuitName_List.Count){
            m_Label_SuitName.GetComponent<UILabel>().text = m_SuitName_List[index];
        }
        else{
            m_Label_SuitName.GetComponent<UILabel>().text = string.Empty;
        }
    }

    void ResetPage(int nNum,bool bFirst) {
        // Ceiling division: 14 entries give 14 / 6 = 2 with remainder 2, so 3 pages; zero entries
        // still give one page.
        if (nNum % m_nElementNumPerPage == 0) {
            m_nMaxPageNum = nNum / m_nElementNumPerPage;
        }
        else {
            m_nMaxPageNum = nNum / m_nElementNumPerPage + 1;
        }
        if (m_nMaxPageNum < 1) {
            m_nMaxPageNum = 1;
        }

        // A first refresh resets to page 1. A later refresh keeps the current page but lowers it
        // when the page count has shrunk.
        if (bFirst) {
            m_nCurPageNum = 1;
        }
        else if (m_nCurPageNum > m_nMaxPageNum) {
            m_nCurPageNum = m_nMaxPageNum;
        }
        PageNumInfo newInfo = new PageNumInfo();
        newInfo.nCurPage = m_nCurPageNum;
        newInfo.nMaxPage = m_nMaxPageNum;
        // SendMessage with DontRequireReceiver ignores a page object that has no SetPage handler.
        m_Page_Obj.SendMessage("SetPage", newInfo, SendMessageOptions.DontRequireReceiver);
    }

    void PageNumAdd() {
        // On the last page the position stays put, but the page info and the suit name are still
        // sent again.
        if (m_nCurPageNum < m_nMaxPageNum) {
            m_nCurPageNum++;
            m_vDestPos.x -= 960 * ftUIScale;
        }

        PageNumInfo newInfo = new PageNumInfo();
        newInfo.nCurPage = m_nCurPageNum;
        newInfo.nMaxPage = m_nMaxPageNum;
        m_Page_Obj.SendMessage("SetPage", newInfo, SendMessageOptions.DontRequireReceiver);

        ShowSuitName();
    }

    void PageNumReduce() {
        if (m_nCurPageNum > 1) {
            m_nCurPageNum--;
            m_vDestPos.x += 960 * ftUIScale;
        }

        PageNumInfo newInfo = new PageNumInfo();
        newInfo.nCurPage = m_nCurPageNum;
        newInfo.nMaxPage = m_nMaxPageNum;
        m_Page_Obj.SendMessage("SetPage", newInfo, SendMessageOptions.DontRequireReceiver);

        ShowSuitName();
    }

    void DragEvent(Vector2 delta) {
        // Dividing by screen height makes the offset independent of resolution: on a
        // 640-pixel-tall screen, a 64-pixel drag adds 0.2 world units.
        m_ftDragDistance += delta.x / Screen.height*2;
    }

    void PressEvent(bool isDown) {
        // On release, a leftward drag past 0.01 goes to the next page and a rightward one goes to
        // the previous page. Clearing the offset first lets Update ease to the new target. A
        // smaller offset is not cleared.
        if (isDown == false) {
            if (m_ftDragDistance < -0.01f) {
                m_ftDragDistance = 0.0f;
                PageNumAdd();
            }
            else if (m_ftDragDistance > 0.01f) {
                m_ftDragDistance = 0.0f;
                PageNumReduce();
            }
        }
    }

    void OnEnable() {
        // Each opening snaps the grid to the first page's position and makes that the target,
        // which matches RefreshElement(true) resetting to page 1.
        m_PosObj.transform.position = new Vector3(m_ftLeft * ftUIScale, m_ftTop * ftUIScale, 0);
        m_vDestPos = m_PosObj.transform.position;

        RefreshElement(true);

        // Fetched after the refresh; Update reads it for the countdown every frame.
        m_Data = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_SpringFestival);
    }

    void Close() {
        Base.GetInit().GetWindow("Panel-NewYear-Suit").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-NewYear-Suit");
    }
}
