/*
 * Drives the clothing crafting panel. Reset loads an item's text, selects its recipe in the shared
 * AttireMakeHelper and fills the material slots, while Update redraws the success rate and cost
 * from that helper every frame. SetClothingResource places up to two clothing images around an
 * anchor, scaled down to fit a bounding box. OpenComposeEffect checks money and then materials
 * before starting the effect panel, and Clothing_Make sends the crafting request and refreshes the
 * slots from the reply. A once-per-second timer, running only while the panel is enabled, reads
 * the crafting activity to set the bonus shown beside the success rate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class ClothingCompose : MonoBehaviour
{
    public GameObject m_Title_Label;
    public GameObject m_ComposeEffect_Obj;
    public GameObject m_Fail_Effect_Obj;

    public GameObject m_InfoObj;
    public GameObject m_SuccessRateLabel;
    /// <summary>
    /// Cached in Start, so Update depends on Start having run first.
    /// </summary>
    private UILabel m_SuccessRateLab;
    public GameObject m_MoneyLabel;
    private UILabel m_MoneyLab;

    public List<GameObject> m_ElementList;

    private GameObject m_Clothing_Obj_Front;
    private GameObject m_Clothing_Obj_Back;

    public GameObject m_Pin_Obj;

    public GameObject m_Attire_Point;

    public UILabel m_Label_Activity;

    /// <summary>
    /// Activity bonus percentage, set every second by ShowActivityCountDown and read by Update; it
    /// is 0 when no crafting activity exists.
    /// </summary>
    private int m_nRateUp;

    void Start()
    {
        m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50451);
        m_SuccessRateLab = m_SuccessRateLabel.GetComponent<UILabel>();
        m_MoneyLab = m_MoneyLabel.GetComponent<UILabel>();
    }

    /// <summary>
    /// Non-null default, so m_Data.nRecipeID can be read before the first Reset supplies real data.
    /// </summary>
    private AttireTle m_Data = new AttireTle();
    /// <summary>
    /// NGUI color tags: each label segment opens with one of these and closes with m_strEnd.
    /// </summary>
    private string m_strNormal = "[423431]";
    private string m_strGreen = "[42A428]";
    private string m_strEnd = "[-]";
    void Update()
    {
        // Only the base odds are capped at 100, and the bonus is appended separately: odds of 120
        // with a bonus of 10 read as 100% followed by +10%.
        int nRate = Singleton<AttireMakeHelper>.InStance().mMakeOdds;
        if (nRate > 100) nRate = 100;
        string sSuccessRate = string.Empty;
        sSuccessRate += m_strNormal;
        sSuccessRate += string.Format("{0}%", nRate);
        sSuccessRate += m_strEnd;
        if (m_nRateUp > 0)
        {
            sSuccessRate += m_strGreen;
            sSuccessRate += string.Format("+{0}%", m_nRateUp);
            sSuccessRate += m_strEnd;
        }
        m_SuccessRateLab.text = sSuccessRate;

        // The cost text is rebuilt from scratch every frame, as the localized prefix followed by
        // the current make money.
        m_MoneyLab.text = Singleton<LanguageHelper>.InStance().FindLanguage(50452);
        m_MoneyLab.text += string.Format("{0}", Singleton<AttireMakeHelper>.InStance().mMakeMoney);
    }

    void Pin_Start()
    {
        m_Pin_Obj.GetComponent<Animator>().Play("Move");
    }

    void Pin_Stop()
    {
        m_Pin_Obj.GetComponent<Animator>().Play("Stop");
    }

    /// <summary>
    /// Any previous front and back objects are destroyed before new ones are spawned, so at most
    /// one of each exists.
    /// </summary>
    void SetClothingResource(ClothingResInfo info)
    {
        if (null != m_Clothing_Obj_Front)
        {
            GameObject.Destroy(m_Clothing_Obj_Front);
            m_Clothing_Obj_Front = null;
        }
        if (null != m_Clothing_Obj_Back)
        {
            GameObject.Destroy(m_Clothing_Obj_Back);
            m_Clothing_Obj_Back = null;
        }
        UnityEngine.Object obj0 = info.prefab_0;
        UnityEngine.Object obj1 = info.prefab_1;
        ClothingOffset offset0 = info.offset_0;
        ClothingOffset offset1 = info.offset_1;
        float scale = 1.0f;

        // 计算左、上偏移量
        int nLeft = int.MaxValue;
        int nTop = int.MaxValue;
        // 计算下、右偏移量
        int nRight = 0;
        int nBottom = 0;
        // 计算宽高
        int nWidth = 0;
        int nHeight = 0;

        // Only offsets with positive width and height join the bounding box; nLeft and nTop start
        // at int.MaxValue and nRight and nBottom at 0, so the first valid offset sets all four.
        if ( offset0.nWidth > 0 && offset0.nHeight > 0 )
        {
            if ( nLeft > offset0.nLeft )
            {
                nLeft = offset0.nLeft;
            }
            if ( nTop > offset0.nTop )
            {
                nTop = offset0.nTop;
            }
            if ( nRight < offset0.nLeft + offset0.nWidth)
            {
                nRight = offset0.nLeft + offset0.nWidth;
            }
            if ( nBottom < offset0.nTop + offset0.nHeight)
            {
                nBottom = offset0.nTop + offset0.nHeight;
            }
        }
        if ( offset1.nWidth > 0 && offset1.nHeight > 0 )
        {
            if ( nLeft > offset1.nLeft )
            {
                nLeft = offset1.nLeft;
            }
            if ( nTop > offset1.nTop )
            {
                nTop = offset1.nTop;
            }
            if ( nRight < offset1.nLeft + offset1.nWidth)
            {
                nRight = offset1.nLeft + offset1.nWidth;
            }
            if ( nBottom < offset1.nTop + offset1.nHeight)
            {
                nBottom = offset1.nTop + offset1.nHeight;
            }
        }
        // Example: offset0 at left 10, top 20, size 300x600 and offset1 at left 50, top 0, size
        // 200x400 give left 10, top 0, right 310 and bottom 620, so the box is 300 wide and 620
        // high.
        nWidth = nRight - nLeft;
        nHeight = nBottom - nTop;
        // Scale only ever shrinks and the tighter limit wins; for the 300x620 box only the height
        // limit applies, giving 500/620, about 0.806.
        if ( nWidth > 400 )
        {
            if ( scale > 400.0f / nWidth ) scale = 400.0f / nWidth;
        }
        if ( nHeight > 500 )
        {
            if ( scale > 500.0f / nHeight) scale = 500.0f / nHeight;
        }
        // vPinPos becomes the box's top-left corner, chosen so the scaled box is centred on
        // m_Attire_Point; every offset here is multiplied by the same constant.
        Vector3 vPinPos = m_Attire_Point.transform.position;
        vPinPos.x -= ( nWidth * scale * 0.5f) * 0.001041667f;
        vPinPos.y += ( nHeight * scale * 0.5f) * 0.001041667f;
        if ( null != obj0 )
        {
            Vector3 vPos = vPinPos;
            // Each image is shifted from that corner by its offset relative to the box; y is
            // subtracted so a larger top offset places the image lower.
            vPos.x += (offset0.nLeft - nLeft) * scale * 0.001041667f;
            vPos.y -= (offset0.nTop - nTop) * scale * 0.001041667f;
            m_Clothing_Obj_Front = (GameObject)GameObject.Instantiate( obj0, vPos, Quaternion.identity);
            // Texture size gets the same scale and is truncated to int.
            m_Clothing_Obj_Front.GetComponent<UITexture>().width = (int)(offset0.nWidth * scale);
            m_Clothing_Obj_Front.GetComponent<UITexture>().height = (int)(offset0.nHeight * scale);
            // Setting the parent after Instantiate keeps the world position just computed.
            m_Clothing_Obj_Front.transform.parent = m_Attire_Point.transform;
        }
        if ( null != obj1 )
        {
            Vector3 vPos = vPinPos;
            vPos.x += (offset1.nLeft - nLeft) * scale * 0.001041667f;
            vPos.y -= (offset1.nTop - nTop) * scale * 0.001041667f;
            m_Clothing_Obj_Back = (GameObject)GameObject.Instantiate(obj1, vPos, Quaternion.identity);
            m_Clothing_Obj_Back.GetComponent<UITexture>().width = (int)(offset1.nWidth * scale);
            m_Clothing_Obj_Back.GetComponent<UITexture>().height = (int)(offset1.nHeight * scale);
            m_Clothing_Obj_Back.transform.parent = m_Attire_Point.transform;
        }
    }

    /// <summary>
    /// Shows the item's name and description, asks any receiver on this GameObject to load its
    /// clothing resources, then selects its recipe; with no recipe found it returns before the
    /// effects are hidden and the slots refreshed.
    /// </summary>
    void Reset( AttireTle data )
    {
        m_Data = data;
        AttireInst attire = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(m_Data.nItemID);
        SendMessage("LoadClothingRes", m_Data.nItemID, SendMessageOptions.DontRequireReceiver);
        string sInfo = m_Data.strName;
        sInfo += "\n";
        sInfo += m_Data.strDesc;
        m_InfoObj.GetComponent<UILabel>().text = sInfo;
        RecipeTle recipe = Singleton<RecipeHelper>.InStance().FindRecipe(m_Data.nRecipeID);
        if (null == recipe)
        {
            return;
        }
        // Update reads its odds and money from this same helper instance.
        Singleton<AttireMakeHelper>.InStance().SetMakeRecipe(m_Data.nRecipeID);
        m_Fail_Effect_Obj.SetActive(false);
        m_ComposeEffect_Obj.SetActive(false);
        RefreshUI();
    }

    /// <summary>
    /// Fills one slot per recipe entry: m_ElementList must hold at least nStuffNum.Length slots,
    /// and nStuffID must be at least as long as nStuffNum.
    /// </summary>
    private void RefreshUI()
    {
        string strGreen = "[3D2839]";
        string strRed = "[EE3D56]";
        string strEnd = "[-]";
        RecipeTle recipe = Singleton<RecipeHelper>.InStance().FindRecipe(m_Data.nRecipeID);
        if ( null == recipe )
        {
            return;
        }
        for (int i = 0; i < recipe.nStuffNum.Length; ++i )
        {
            m_ElementList[i].SendMessage("SetData", recipe.nStuffID[i], SendMessageOptions.DontRequireReceiver);
            int num = 0;
            // A material not found in the depot counts as zero owned.
            LadiesAsset asset = Singleton<MaterialDepotHelper>.InStance().FindMaterial(recipe.nStuffID[i]);
            if ( null != asset)
            {
                num = asset.num;
            }

            // A stuff ID of 0 marks an unused slot, which is covered and shows no count.
            if (recipe.nStuffID[i] == 0)
            {
                m_ElementList[i].SendMessage("SetMaterialNum", string.Empty,SendMessageOptions.DontRequireReceiver);
                m_ElementList[i].SendMessage("SetCover", true, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                string sInfo = string.Empty;
                // With enough material the whole have/need text takes strGreen; otherwise only the
                // owned count takes strRed, so owning 1 of 3 shows 1 in strRed followed by /3 in
                // strGreen.
                if (recipe.nStuffNum[i] <= num)
                {
                    sInfo += strGreen;
                    sInfo += string.Format("{0}/{1}", num, recipe.nStuffNum[i]);
                    sInfo += strEnd;
                }
                else
                {
                    sInfo += strRed;
                    sInfo += num.ToString();
                    sInfo += strEnd;
                    sInfo += strGreen;
                    sInfo += "/";
                    sInfo += recipe.nStuffNum[i].ToString();
                    sInfo += strEnd;
                }
                m_ElementList[i].SendMessage("SetMaterialNum", sInfo, SendMessageOptions.DontRequireReceiver);
                m_ElementList[i].SendMessage("SetCover", false, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void HideAll()
    {
        if (null != m_Clothing_Obj_Front)
        {
            GameObject.Destroy(m_Clothing_Obj_Front);
            m_Clothing_Obj_Front = null;
        }
        if (null != m_Clothing_Obj_Back)
        {
            GameObject.Destroy(m_Clothing_Obj_Back);
            m_Clothing_Obj_Back = null;
        }
        m_Fail_Effect_Obj.SetActive(false);
        m_ComposeEffect_Obj.SetActive(false);
    }

    void Clothing_Make()
    {
        // The lambda runs when the response arrives; it reads result first, then flag and cloth
        // only on success.
        Singleton<AttireMakeHelper>.InStance().OnAskMakeCloth((JObject resp) =>
        {
            int result = (int)resp["result"];
            if (result == (int)RespCode.RESPO_SUCCESS)
            {
                // When flag is true, cloth is the made item's ID and it is shown as one attire
                // item received; when false, a failure message appears and the fail effect
                // replays.
                bool flag = (bool)resp["flag"];
                if (flag)
                {
                    int num = (int)resp["cloth"];
                    ItemDesc desc = new ItemDesc();
                    desc.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                    desc.FillParam(num, 1);
                    GameData.ShowItemGet(desc);
                }
                else
                {
                    Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
                    Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50464), SendMessageOptions.DontRequireReceiver);

                    // Switching the effect off before on restarts it even if it is still active
                    // from an earlier failure.
                    m_Fail_Effect_Obj.SetActive(false);
                    m_Fail_Effect_Obj.SetActive(true);
                }
                // Materials change either way, so the recipe is set again and the slot counts are
                // redrawn.
                Singleton<AttireMakeHelper>.InStance().SetMakeRecipe(m_Data.nRecipeID);
                RefreshUI();
            }
            else
            {
                // Any other result code is passed to the notice display.
                GameData.ShowNotice( result );
            }
        });
    }

    /// <summary>
    /// Advances the cover panel first whatever happens next, then checks money before materials; a
    /// money shortfall opens the pay tip window and skips the material check.
    /// </summary>
    void OpenComposeEffect()
    {
        Base.GetInit().GetWindow("Panel-Cover-AttireMake").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);

        RecipeTle recipe = Singleton<RecipeHelper>.InStance().FindRecipe(m_Data.nRecipeID);
        if ( null == recipe )
        {
            return;
        }
        // 检查钱
        if (Singleton<PlayerHelper>.InStance().GetMoney() < Singleton<AttireMakeHelper>.InStance().mMakeMoney)
        {
            Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gold, SendMessageOptions.DontRequireReceiver);
            return;
        }

        // 检查材料
        bool bMaterialEnough = true;
        // Only entries with a positive required count are checked, and the loop checks every entry
        // instead of stopping at the first shortage.
        for (int i = 0; i < recipe.nStuffNum.Length; ++i)
        {
            int num = 0;
            LadiesAsset asset = Singleton<MaterialDepotHelper>.InStance().FindMaterial(recipe.nStuffID[i]);
            if (null != asset)
            {
                num = asset.num;
            }
            if ( recipe.nStuffNum[i] > 0)
            {
                if (recipe.nStuffNum[i] > num)
                {
                    bMaterialEnough = false;
                }
            }
        }

        // This only opens the compose effect panel and restarts the local effect; no crafting
        // request is sent here.
        if ( bMaterialEnough )
        {
            Base.GetInit().GetWindow("Panel-ComposeEffect").SetActive(true);
            Base.GetInit().GetWindow("Panel-ComposeEffect").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

            m_ComposeEffect_Obj.SetActive(false);
            m_ComposeEffect_Obj.SetActive(true);
        }
        else
        {
            // 弹确认框
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50466), SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// HideAll is sent before the panel is deactivated and deleted, so the spawned images and
    /// effects are cleared first; then the depot window is shown with fresh data and the helper's
    /// make state is cleared.
    /// </summary>
    void Close()
    {
        Base.GetInit().GetWindow("Panel-ClothingCompose").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-ClothingCompose").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-ClothingCompose");
        Base.GetInit().GetWindow("Panel-DepotWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("RefreshData", SendMessageOptions.DontRequireReceiver);
        Singleton<AttireMakeHelper>.InStance().Clear();
    }

    void OnEnable()
    {
        // The first run is immediate, so m_nRateUp is current as soon as the panel appears, and it
        // then repeats every second.
        InvokeRepeating("ShowActivityCountDown", 0, 1.0f);
    }

    void OnDisable()
    {
        // Cancelling here pairs with OnEnable, so each re-enable starts exactly one repeating
        // call.
        CancelInvoke("ShowActivityCountDown");
        m_Fail_Effect_Obj.SetActive(false);
        m_ComposeEffect_Obj.SetActive(false);
    }

    void ShowActivityCountDown()
    {
        bool isExist = false;
        TimeSpan timeSpan = new TimeSpan();
        // With no activity, both the bonus and the label are cleared; otherwise the bonus is the
        // activity's flag parsed as an integer, and the remaining time is its end minus the local
        // clock.
        ActivityCtx ctx = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_MakeCloth);
        if (ctx == null)
        {
            m_nRateUp = 0;
        }
        else
        {
            isExist = true;
            timeSpan = ctx.end.Subtract(DateTime.Now);
            m_nRateUp = int.Parse(ctx.flag);
        }
        string strRed = "[EE3D56]";
        string strGreen = "[3D2839]";
        string strEnd = "[-]";
        if (!isExist)
        {
            m_Label_Activity.text = string.Empty;
        }
        else
        {
            // Built as a caption followed by days, hours, minutes and seconds of the remaining
            // time, each number in strRed and each caption or unit in strGreen.
            string sInfo = string.Empty;

            sInfo += strGreen;
            sInfo += "制作活动倒计时：";
            sInfo += strEnd;
            sInfo += strRed;
            sInfo += string.Format("{0}", timeSpan.Days);
            sInfo += strEnd;
            sInfo += strGreen;
            sInfo += "天";
            sInfo += strEnd;
            sInfo += strRed;
            sInfo += string.Format("{0}", timeSpan.Hours);
            sInfo += strEnd;
            sInfo += strGreen;
            sInfo += "小时";
            sInfo += strEnd;
            sInfo += strRed;
            sInfo += string.Format("{0}", timeSpan.Minutes);
            sInfo += strEnd;
            sInfo += strGreen;
            sInfo += "分";
            sInfo += strEnd;
            sInfo += strRed;
            sInfo += string.Format("{0}", timeSpan.Seconds);
            sInfo += strEnd;
            sInfo += strGreen;
            sInfo += "秒";
            sInfo += strEnd;
            m_Label_Activity.text = sInfo;
        }
    }

}
