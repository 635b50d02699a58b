/*
 * Drives the panel for visiting another player's shop: it lays out the item slots, fills them with
 * textures loaded by item id, and routes the panel's buttons to buying, challenging, closing or
 * moving on to another random shop. Shop data arrives through Reset, which replaces it, or
 * RefreshData, which patches one slot. Both end in RefreshItem, which redraws the owner name and
 * the six icons. A challenge stores the server reply in m_ResultData, and after a short delay
 * ToResult hands it to the PK background and result panels. ToNextOne and RandomShopCD share the
 * static AinShopWindow.m_ftLastToRandomShopTime, which drives a three-second cooldown overlay.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;     // 使用【 JObject类 】需要引用该命名空间

public class OtherPlayerShop_UI : MonoBehaviour {

    public GameObject m_Label_Title;
    public GameObject m_Name_Label;
    public GameObject m_PK_Label;
    public GameObject m_RandomShopCD_Obj;  // 随机遭遇商铺 冷却CD
    
    // ===== 其它成员 =====
    private SCLadyShopInfo m_Data = new SCLadyShopInfo();
    /// <summary>
    /// Slot objects, each expected to carry a UITexture. Reset positions every entry but shows only
    /// the first six, and RefreshItem reads indices 0 to 5, so the list needs at least six entries.
    /// </summary>
    public List<GameObject> m_ItemList = new List<GameObject>();

    /// <summary>
    /// Holds the challenge reply between the server callback in PK_To_OtherPlayer and the delayed
    /// ToResult call, which reads it only after the Invoke fires.
    /// </summary>
    private SCRetChallengeResult m_ResultData = new SCRetChallengeResult();



    // Use this for initialization
    void Start () {
        // Title text comes from the language table and is set once, when the component first
        // starts.
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50604);
    }

    // Update is called once per frame
    void Update () {
        // Polled every frame because the overlay depends only on elapsed time and has no timer of
        // its own.
        RandomShopCD();
    }

    // 随机遭遇商铺CD
    void RandomShopCD()
    {
        // Seconds since the shared timestamp was last set; ToNextOne writes it, so each request
        // restarts the cooldown.
        float diff = Time.time - AinShopWindow.m_ftLastToRandomShopTime;
        if (diff > 3.0f)
        {
            m_RandomShopCD_Obj.SetActive(false);
        }
        else
        {
            // The overlay drains from full to empty over three seconds: 0.75 s elapsed gives
            // fillAmount 1 - 0.25 = 0.75, and 2.4 s gives 0.2. Past 3 s the object is hidden
            // instead.
            m_RandomShopCD_Obj.GetComponent<UISprite>().fillAmount = 1 - (diff / 3.0f);
            m_RandomShopCD_Obj.SetActive(true);
        }
    }


    void OnEnable()
    {
        // Built as a localized prefix plus the free challenge count. It runs on every enable,
        // including the off/on toggle in ToNextOne, so the count is re-read each time.
        string strDes = string.Empty;
        strDes += Singleton<LanguageHelper>.InStance().FindLanguage(50605);
        strDes += string.Format("{0}", Singleton<ChallengeHelper>.InStance().mChallengeFreeTimes);
        m_PK_Label.GetComponent<UILabel>().text = strDes;
    }
    
	// 刷新UI
	void Reset(SCLadyShopInfo data)
	{
        // Stored before layout so that RefreshItem, Open_Counter and PK_To_OtherPlayer all work on
        // this shop.
        m_Data = data;

        // Layout values are in local units and are scaled by 1/15 into world units.
        float fScale = 1.0f / 15.0f;
        uint nMaxItemNum = 6;
        Vector3 pos = Vector3.zero;

        // 第一次刷新
        float fSpaceX = 2.0f;
        // The row is centred on x = 0. The start x is -(6 - 1) * 0.5 * 2 = -5, and the whole
        // vector is then scaled by 1/15, putting the first slot at about (-0.333, -0.473).
        pos = new Vector3(0.0f, -7.1f, 0.0f);
        pos.x -= (nMaxItemNum - 1) * 0.5f * fSpaceX;
        pos *= fScale;

        for (int i = 0; i < m_ItemList.Count; ++i)
        {
            m_ItemList[i].transform.position = pos;
            // Each slot steps 2/15 ≈ 0.133 to the right, so six slots span -0.333 to +0.333.
            pos.x += fSpaceX * fScale;

            // Entries past the sixth still get a position but are hidden.
            if (i < nMaxItemNum) {
                m_ItemList[i].SetActive(true);
            }
            else {
                m_ItemList[i].SetActive(false);
            }
        }

        // ----- 刷新 -----
        RefreshItem();
	}

    // 刷新一个商品
    void RefreshData(SCAddOnlineSaleResult refreshInfo)
    {
        // Only the slot at indx changes; the other slots keep their values from the last Reset.
        // indx must be a valid index into both slots and price.
        m_Data.slots[refreshInfo.indx] = refreshInfo.iid;
        m_Data.price[refreshInfo.indx] = refreshInfo.price;

        // ----- 刷新 -----
        RefreshItem();
    }
	
	// 刷新道具
	void RefreshItem()
	{
        // The name label is the shop owner's name followed by a localized suffix.
        string strLady = string.Empty;
        strLady += string.Format("{0}", m_Data.name);
        strLady += Singleton<LanguageHelper>.InStance().FindLanguage(50606);
        m_Name_Label.GetComponent<UILabel>().text = strLady;
        
        // ----- 刷新道具 -----
        int nItemId_0 = m_Data.slots[0];
        if (nItemId_0 > 0)
        {
            // The texture arrives through a callback, so the icon can change after this method
            // returns. A slot whose id is 0 or negative is cleared at once.
            DownloadManager.GetInit().LoadTexture(nItemId_0,
                (Texture pic) =>
                {
                    m_ItemList[0].GetComponent<UITexture>().mainTexture = pic;
                });
        }
        else
        {
            m_ItemList[0].GetComponent<UITexture>().mainTexture = null;
        }

        // Slots 1 to 5 repeat the same load-or-clear pattern at their own index.
        int nItemId_1 = m_Data.slots[1];
        if (nItemId_1 > 0)
        {
            DownloadManager.GetInit().LoadTexture(nItemId_1,
                (Texture pic) =>
                {
                    m_ItemList[1].GetComponent<UITexture>().mainTexture = pic;
                });
        }
        else
        {
            m_ItemList[1].GetComponent<UITexture>().mainTexture = null;
        }

        int nItemId_2 = m_Data.slots[2];
        if (nItemId_2 > 0)
        {
            DownloadManager.GetInit().LoadTexture(nItemId_2,
                (Texture pic) =>
                {
                    m_ItemList[2].GetComponent<UITexture>().mainTexture = pic;
                });
        }
        else
        {
            m_ItemList[2].GetComponent<UITexture>().mainTexture = null;
        }

        int nItemId_3 = m_Data.slots[3];
        if (nItemId_3 > 0)
        {
            DownloadManager.GetInit().LoadTexture(nItemId_3,
                (Texture pic) =>
                {
                    m_ItemList[3].GetComponent<UITexture>().mainTexture = pic;
                });
        }
        else
        {
            m_ItemList[3].GetComponent<UITexture>().mainTexture = null;
        }

        int nItemId_4 = m_Data.slots[4];
        if (nItemId_4 > 0)
        {
            DownloadManager.GetInit().LoadTexture(nItemId_4,
                (Texture pic) =>
                {
                    m_ItemList[4].GetComponent<UITexture>().mainTexture = pic;
                });
        }
        else
        {
            m_ItemList[4].GetComponent<UITexture>().mainTexture = null;
        }

        int nItemId_5 = m_Data.slots[5];
        if (nItemId_5 > 0)
        {
            DownloadManager.GetInit().LoadTexture(nItemId_5,
                (Texture pic) =>
                {
                    m_ItemList[5].GetComponent<UITexture>().mainTexture = pic;
                });
        }
        else
        {
            m_ItemList[5].GetComponent<UITexture>().mainTexture = null;
        }
	}

    // ========================================= 回调列表 =========================================

    void Open_Counter()
    {
        // 联机购买【全部】不允许
        VipInfoHelper.VipPrivilege vipPrivilege = Singleton<VipInfoHelper>.InStance().GetVipPrivilege(Singleton<PlayerHelper>.InStance().mVipLev);

        // When mOnlineBuy is 0 for the player's VIP level, the counter is not opened; a confirm
        // window shows the localized refusal instead.
        if (vipPrivilege.mOnlineBuy == 0)
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50607), SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Base.GetInit().GetWindow("Panel-OtherPlayerCounter").SetActive(true);
            // The counter window receives the current shop data, so it sees the same slots and
            // prices as this panel.
            Base.GetInit().GetWindow("Panel-OtherPlayerCounter").SendMessage("Reset", m_Data, SendMessageOptions.DontRequireReceiver);
        }
    }

    void PK_To_OtherPlayer()
    {
        // The challenge targets the shop owner's uid; everything in the lambda runs when the reply
        // arrives.
        Singleton<ChallengeHelper>.InStance().OnAskChallengeToOtherLadies(m_Data.uid,
                (JObject resp) =>
                {
                    int result = (int)resp["result"];
                    // Only a result of 2 builds a result record. The s-prefixed fields feed the
                    // player's own side and the plain ones feed the opponent's side in ToResult.
                    if (result == 2)     // Success
                    {
                        int win = (int)resp["win"];
                        int star = (int)resp["star"];
                        string savt = (string)resp["savt"];
                        int sscore = (int)resp["sscore"];
                        string avt = (string)resp["avt"];
                        string name = (string)resp["name"];
                        int score = (int)resp["score"];

                        SCRetChallengeResult retData = new SCRetChallengeResult();
                        retData.win = win;
                        retData.star = star;
                        retData.savt = savt;
                        retData.sscore = sscore;
                        retData.avt = avt;
                        retData.name = name;
                        retData.score = score;

                        m_ResultData = retData;

                        // The loading overlay opens for five seconds while ToResult is scheduled
                        // 1.45 s later. m_ResultData is assigned first, so the delayed call sees
                        // this reply.
                        SmallLoading.GetInit().Open(5.0f, true);
                        Invoke("ToResult", 1.45f);
                    }
                    else
                    {
                        // 根据服务器返回的错误码，弹出提示
                        GameData.ShowNotice(result);
                    }

                    // Runs on success and failure alike, so the cover panel advances once per
                    // reply.
                    Base.GetInit().GetWindow("Panel-Cover-SetAttire").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
                });
    }

    void ToResult()
    {
        // ----- 玩家(非美女)GameObject 请求(在服务器) -----
        Base.GetInit().GetWindow("Panel-OtherPlayerShop").SetActive(false);
        // The shop window and scene are hidden before the PK panels open.
        Base.GetInit().GetScene("OtherPlayerShop-Scene").SetActive(false);

        // Player side: savt is parsed into avatar data for the Ain background, which then switches
        // to its 1v1 result background and shows the local player's name.
        AvtData avt = GameData.String_To_AvtData(m_ResultData.savt);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SetActive(true);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("Reset", avt, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("Change_BG_1v1_Result", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("SetName", Singleton<PlayerHelper>.InStance().mName);

        // ----- 对方 GameObject 请求(在服务器) -----
        AvtData otherAvt = GameData.String_To_AvtData(m_ResultData.avt);
        // Opponent side: avt and the opponent name from the reply go to the other background.
        Base.GetInit().GetWindow("Panel-PK-BG-Other").SetActive(true);
        Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("Reset", otherAvt, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("SetName", m_ResultData.name);

        // ----- 结果 GameObject -----
        Base.GetInit().GetWindow("Panel-PK-UI").SetActive(true);
        // The result panel receives the whole record, including win, star and both scores.
        Base.GetInit().GetWindow("Panel-PK-UI").SendMessage("Reset", m_ResultData, SendMessageOptions.DontRequireReceiver);
    }


    void Close()
    {
        // Closing swaps back to AinShop. This window and its scene are hidden, then the AinShop
        // window and scene are shown and each is sent Reset.
        Base.GetInit().GetWindow("Panel-OtherPlayerShop").SetActive(false);
        Base.GetInit().GetScene("OtherPlayerShop-Scene").SetActive(false);

        Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);
        Base.GetInit().GetWindow("Panel-AinShop").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
        Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    void ToNextOne()
    {
        // Stamping the time before the request starts the three-second cooldown shown by
        // RandomShopCD, even if the request then fails.
        AinShopWindow.m_ftLastToRandomShopTime = Time.time;

        CSAskRandomLadyShopInfo csAskLadyShopInfo = new CSAskRandomLadyShopInfo();
        csAskLadyShopInfo.uid = Singleton<PlayerHelper>.InStance().mUID;
        // The request carries only the player's uid; the lambda handles the reply.
        UnityHttpHelper.InStance().Post(csAskLadyShopInfo, 10000,
              (JObject resp) =>
              {
                  int result = (int)resp["result"];
                  if (result == 2)     // Success
                  {
                      string uid = (string)resp["uid"];
                      string name = (string)resp["name"];
                      int floor = (int)resp["floor"];
                      int carpet = (int)resp["carpet"];

                      SCLadyShopInfo scLadyShopInfo = new SCLadyShopInfo();
                      scLadyShopInfo.result = result;
                      scLadyShopInfo.uid = uid;
                      scLadyShopInfo.name = name;
                      scLadyShopInfo.floor = floor;
                      scLadyShopInfo.carpet = carpet;

                      // slots and price are copied element by element, so the arrays in
                      // SCLadyShopInfo must be at least as long as the lists the server sends.
                      JArray slotsArray = JArray.Parse(resp["slots"].ToString());
                      for (int i = 0; i < slotsArray.Count; ++i)
                      {
                          scLadyShopInfo.slots[i] = (int)slotsArray[i];
                      }

                      JArray priceArray = JArray.Parse(resp["price"].ToString());
                      for (int i = 0; i < priceArray.Count; ++i)
                      {
                          scLadyShopInfo.price[i] = (int)priceArray[i];
                      }


                      // 将该数据 分发给场景内各个角色(玩家+美女)
                      Base.GetInit().GetWindow("Panel-OtherPlayerShop").SetActive(false);
                      // Turning the window off and on makes Unity call OnEnable again, refreshing
                      // the free-challenge label before Reset re-lays out the slots.
                      Base.GetInit().GetWindow("Panel-OtherPlayerShop").SetActive(true);
                      Base.GetInit().GetWindow("Panel-OtherPlayerShop").SendMessage("Reset", scLadyShopInfo, SendMessageOptions.DontRequireReceiver);

                      Base.GetInit().GetScene("OtherPlayerShop-Scene").SetActive(true);
                      Base.GetInit().GetScene("OtherPlayerShop-Scene").SendMessage("Reset", scLadyShopInfo, SendMessageOptions.DontRequireReceiver);

                      // These steps run after the Reset messages above, which SendMessage delivers
                      // synchronously, and they null every slot texture.
                      for (int i = 0; i < m_ItemList.Count; ++i)
                      {
                          m_ItemList[i].GetComponent<UITexture>().mainTexture = null;
                      }

                      // 删除线程中下载的
                      DownloadManager.GetInit().ClearAllTexture();
                  }
                  else
                  {
                      // 根据服务器返回的错误码，弹出提示
                      GameData.ShowNotice(result);
                  }
              });
    }
}
