/*
 * Drives the daily exchange screen. On enable it blanks the slots, fetches exchange data from
 * DailyExchangeHelper once per run (a static flag), then calls RefreshUI and ShowExchangeDetail.
 * RefreshUI fills an icon, a name and an inactive marker for each required item, dresses the
 * background model in the theme set, and enables the prize button only when no owned required item
 * is inactive. GetPrize requests the exchange and shows the stars and each theme attire as
 * received items.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

public class ExchangeWindow : MonoBehaviour
{
    public List<GameObject> m_IconList = new List<GameObject>();
    public List<GameObject> m_UnActiveList = new List<GameObject>();
    public List<GameObject> m_NameList = new List<GameObject>();

    public GameObject m_Button_GetPrize;

    public GameObject m_Title_Label;

    // Use this for initialization
    void Start()
    {
        m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50509);
    }

    /// <summary>
    /// Static, so every instance shares it. After one successful fetch, later enables reuse the
    /// helper's data without sending a request.
    /// </summary>
    static bool m_bGetData = false;

    void OnEnable()
    {
        for (int i = 0; i < m_IconList.Count; i++)
        {
            m_IconList[i].GetComponent<UISprite>().spriteName = string.Empty;
        }

        for (int i = 0; i < m_UnActiveList.Count; i++)
        {
            m_UnActiveList[i].SetActive(false);
        }

        for (int i = 0; i < m_NameList.Count; i++)
        {
            m_NameList[i].GetComponent<UILabel>().text = string.Empty;
        }

        if (false == m_bGetData)
        {
            Singleton<DailyExchangeHelper>.InStance().
            OnAskDailyExchangeDetail
            (
                delegate(JObject resp)
                {
                    // Result 2 is treated as success. Any other code goes to ShowNotice and the
                    // flag stays false, so the next enable asks again.
                    int result = (int)resp["result"];

                    if (2 == result)
                    {
                        m_bGetData = true;
                        RefreshUI();
                        ShowExchangeDetail();
                    }
                    else
                    {
                        GameData.ShowNotice(result);
                    }
                }
            );
        }
        else
        {
            RefreshUI();
            ShowExchangeDetail();
        }
    }

    void RefreshUI()
    {
        // Stays true unless some owned required item has nActiveFlag 0. An item with no instance
        // in the depot does not clear it.
        bool bActive = true;

        // The loop bound is m_IconList.Count, and mExchangeNeed, m_UnActiveList and m_NameList are
        // indexed with the same i, so each of them needs at least that many entries.
        for (int i = 0; i < m_IconList.Count; i++)
        {
            // A copy of i for the callback. The for variable is shared across iterations, so a
            // texture arriving late would otherwise read i after the loop has moved it.
            int nIconIndex = i;
            DownloadManager.GetInit().
            LoadTexture
            (
                Singleton<DailyExchangeHelper>.InStance().mExchangeNeed[i],
                delegate(Texture pic)
                {
                    m_IconList[nIconIndex].GetComponent<UITexture>().mainTexture = pic;
                }
            );

            AttireInst attireInst = Singleton<AttrireDepotHelper>.InStance().
                 FindAttireInstByID(Singleton<DailyExchangeHelper>.InStance().mExchangeNeed[i]);

            if (null != attireInst && 0 == attireInst.nActiveFlag)
            {
                m_UnActiveList[i].SetActive(true);
                bActive = false;
            }
            else
            {
                m_UnActiveList[i].SetActive(false);
            }


            AttireTle attireTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(Singleton<DailyExchangeHelper>.InStance().mExchangeNeed[i]);

            if (null == attireTle)
            {
                m_NameList[i].GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                m_NameList[i].GetComponent<UILabel>().text = attireTle.strName;
            }
        }

        // The background panel shows the full theme set: it hides everything, resets to the new
        // avatar, then shows the model.
        AvtData avtData = GameData.ConvertToAvtDataFromArray(Singleton<DailyExchangeHelper>.InStance().mExchangeTheme);
        Base.GetInit().GetWindow("Panel-Exchange-BG").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Exchange-BG").SendMessage("Reset", avtData, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Exchange-BG").SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);

        if (bActive)
        {
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false;
        }

        // Deactivating and then reactivating the button runs its OnDisable and OnEnable handlers
        // again after the collider change.
        m_Button_GetPrize.SetActive(false);
        m_Button_GetPrize.SetActive(true);
    }

    void SelectOne(int nIndex)
    {

    }

    void GetPrize()
    {
        // When mbExChangeToday is false, a tip is shown and no request is sent.
        if (false == Singleton<DailyExchangeHelper>.InStance().mbExChangeToday)
        {
            Base.GetInit().GetWindow("Panel-NewbieTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-NewbieTipWindow").SendMessage
                ("Reset"
                , Singleton<LanguageHelper>.InStance().FindLanguage(50510), SendMessageOptions.DontRequireReceiver);
            return;
        }

        Singleton<DailyExchangeHelper>.InStance().
            OnAskExchange
            (
                delegate(JObject resp)
                {
                    int result = (int)resp["result"];

                    if (2 == result)
                    {
                        // On success, the returned star count is shown as material item 76,
                        // followed by one attire popup per theme item with quantity 1.
                        int nStars = (int)resp["stars"];
                        ItemDesc itemDesc = new ItemDesc();
                        itemDesc.type = (int)EGameItemType.EITEM_TYPE_MATERIAL;
                        itemDesc.FillParam(76, nStars);
                        GameData.ShowItemGet(itemDesc);

                        for (int i = 0; i < Singleton<DailyExchangeHelper>.InStance().mExchangeTheme.Count; i++)
                        {
                            ItemDesc attireItemDesc = new ItemDesc();
                            attireItemDesc.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                            attireItemDesc.FillParam(Singleton<DailyExchangeHelper>.InStance().mExchangeTheme[i], 1);
                            GameData.ShowItemGet(attireItemDesc);
                        }
                    }
                    else
                    {
                        GameData.ShowNotice(result);
                    }
                }
            );

    }

    void ShowExchangeDetail()
    {
        // Opens the detail panel and sends it Reset; DontRequireReceiver means no error if no
        // component handles Reset.
        Base.GetInit().GetWindow("Panel-ExchangeDetail").SetActive(true);
        Base.GetInit().GetWindow("Panel-ExchangeDetail").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    void OnDisable()
    {

    }
}
