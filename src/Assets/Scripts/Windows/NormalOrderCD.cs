/*
 * Shows one normal order slot in the shop: the customer level, how many clothes of that level the
 * player owns against the number required, and a cooldown countdown. SetData reads the order's
 * template and the attire depot. It then starts ShowCD on a one-second repeat that compares the
 * order's end time with Time.time. Clicking opens NormalOrderWindow with this order. RefreshCD
 * asks for confirmation, and Confirm hands the order index to AinShopWindow.RefreshOrderCD.
 */
using System.Collections.Generic;
using UnityEngine;

public class NormalOrderCD : MonoBehaviour
{
    //--------------------------------------
    //订单描述
    public UILabel m_Label_Require;
    //主窗口
    public AinShopWindow m_RootObj;
    //是否冷却中
    public GameObject m_CD_Obj;
    //倒计时描述
    public UILabel m_Label_CountDown;
    //--------------------------------------
    //客户等级
    public List<GameObject> m_LvList = new List<GameObject>();
    //--------------------------------------
    //订单数据
    AinShopWindow.NormalOrder m_Data = new AinShopWindow.NormalOrder();
    //模板数据
    ShopOrderInfo m_TleData = new ShopOrderInfo();


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData(AinShopWindow.NormalOrder data)
    {
        m_Data = data;
        // This may return null; the level markers and requirement text then stay cleared.
        m_TleData = Singleton<ShopOrderHelper>.InStance().getOrderInfoById(m_Data.nID);

        for (int i = 0; i < m_LvList.Count; i++)
        {
            m_LvList[i].SetActive(false);
        }
        m_Label_Require.text = string.Empty;

        if (m_TleData != null)
        {
            for (int i = 0; i < m_LvList.Count; i++)
            {
                // Only the marker at index lv-1 is lit, so level 3 shows the third marker alone.
                if (i + 1 == m_TleData.lv)
                {
                    m_LvList[i].SetActive(true);
                }
                else
                {
                    m_LvList[i].SetActive(false);
                }
            }
            //数量修改
            int HadCount = 0;
            // Scans attire parts 1 to 15 and adds the owned count of every template whose level
            // equals the order's level. Nulls and zero counts add nothing.
            for (int nPart = 1; nPart <= 15; nPart++)
            {
                AttireTle[] temp = Singleton<AttireTleHelper>.InStance().FindAttireTleLt((AttireTle.EAvtPart)nPart);
                for (int i = 0; i < temp.Length; i++)
                {
                    if (temp[i] != null)
                    {
                        if (m_TleData.lv == temp[i].nLv)
                        {
                            AttireInst tempAttireInst = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(temp[i].nItemID);
                            if (tempAttireInst != null)
                            {
                                if (tempAttireInst.nNum > 0)
                                {
                                    HadCount += tempAttireInst.nNum;
                                }
                            }
                        }
                    }//temp[i] != null
                }
            }//for
            // Shown as owned/required: owning 2 of one matching item and 1 of another, with num 5,
            // reads 3/5.
            m_Label_Require.text = string.Format("{0}/{1}", HadCount, m_TleData.num);
        }

        m_Label_CountDown.text = string.Empty;
        // ShowCD runs at once and then every second until CancelInvoke.
        InvokeRepeating("ShowCD", 0.0f, 1.0f);

        // With no orders left, the slot is emptied, its collider is disabled so it cannot be
        // clicked, and the object is switched off and on again.
        if (AinShopWindow.m_nOrderCount <= 0)
        {
            for (int i = 0; i < m_LvList.Count; i++)
            {
                m_LvList[i].SetActive(false);
            }
            CancelInvoke("ShowCD");

            m_Label_Require.text = string.Empty;
            m_Label_CountDown.text = string.Empty;
            m_CD_Obj.SetActive(false);
            GetComponent<BoxCollider>().enabled = false;
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }

    }

    void ShowCD()
    {
        float fLeftTime = m_Data.ftCdEndTime - Time.time;
        if (fLeftTime <= 0)
        {
            m_CD_Obj.SetActive(false);
            m_Label_CountDown.text = string.Empty;
        }
        else
        {
            // The fill is the fraction of the interval still left: 150 seconds left of a 600
            // interval gives 0.25.
            m_CD_Obj.GetComponent<UISprite>().fillAmount = fLeftTime / AinShopWindow.m_nNormalOrderCdInterval;
            m_CD_Obj.SetActive(true);
            int cdTime = (int)fLeftTime;
            if (cdTime < 0)
            {
                cdTime = 0;
            }
            // Builds mm:ss digit by digit. For 754 seconds: 754/600 is 1, 154/60 is 2, then the
            // colon, 34/10 is 3 and the remainder is 4, giving 12:34.
            string sTime = string.Empty;
            sTime += cdTime / 600;
            cdTime = cdTime % 600;
            sTime += cdTime / 60;
            cdTime = cdTime % 60;
            sTime += ":";
            sTime += cdTime / 10;
            cdTime = cdTime % 10;
            sTime += cdTime;

            m_Label_CountDown.text = sTime;
        }
    }
    void OnEnable()
    {

    }

    void OnDisable()
    {

    }
    void OnClick()
    {
        Base.GetInit().GetWindow("Panel-NormalOrderWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-NormalOrderWindow").GetComponent<NormalOrderWindow>().SetData(m_Data);

        Base.GetInit().GetWindow("Panel-Cover-ToAinShop").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }

    void RefreshCD()
    {
        string sInfo = string.Empty;
        sInfo += "是否花费";
        sInfo += AinShopWindow.m_nRefresh_CD_Cost.ToString();
        sInfo += "宝石";
        sInfo += "消除该订单倒计时？";

        // Confirm runs only on the accepting button; Cancel does nothing.
        CueWindow.GetInit().Open(sInfo, E_CueType.TwoButton, Confirm, Cancel);
    }

    void Confirm()
    {
        m_RootObj.GetComponent<AinShopWindow>().RefreshOrderCD(m_Data.nIndex);
    }

    void Cancel()
    {
    }

}
