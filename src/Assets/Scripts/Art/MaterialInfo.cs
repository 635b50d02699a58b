/*
 * Shows the detail panel for one material and the ways to get more of it. SetMaterialID_1 and
 * SetMaterialID_2 store the ID and the window that opened the panel, then call ShowMaterialInfo,
 * which fills the icon, name, description and owned count. Materials of level 2 or lower list up
 * to two source missions with their grades, and each cleared mission gets a button that travels
 * there through ToMissionEvent and ToWorldMap. Higher levels show a recipe, and ComposeEvent posts
 * the craft request and updates the depot from the reply. ToStreet leaves for the street.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class MaterialInfo : MonoBehaviour {

    public GameObject m_Label_Title;
    public GameObject m_IconObj;
    public GameObject m_NameLabel;
    public GameObject m_InfoLabel;
    public GameObject m_NumLabel;

    public GameObject m_Button_ToStreet;

    public GameObject toMissionObj;
    public GameObject toComposeObj;

    public UITexture LeftMaterialIcon;
    public UILabel LeftMaterialNum;
    public UILabel LeftMaterialNeedNum;   

    public UIButton LetfMaterialBtn;

    public UITexture RightMaterialIcon;
    public UIButton ComposeBtn;
    /// <summary>
    /// Recipe found by the last ShowMaterialInfo call for a material above level 2; ComposeEvent
    /// reads its id.
    /// </summary>
    private MaterialRecipe m_recMaterial;

    /// <summary>
    /// These four lists are parallel and indexed by mission row; ShowMaterialInfo fills at most the
    /// first two rows.
    /// </summary>
    public List<UILabel> LabMissionID;
    public List<UILabel> LabMissionName;
    public List<UILabel> LabMissionScore;
    public List<UIButton> BtnToMission;

    private int m_nMaterialID;
    /// <summary>
    /// Stays -1 until SetMaterialID_1 or SetMaterialID_2 runs. ToStreet treats every value other
    /// than 1 as 2.
    /// </summary>
    private int m_nSrc = -1;

    void Start()
    {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50561);
    }

    /// <summary>
    /// Rebuilds the whole panel from m_nMaterialID. It also runs when the recipe's ingredient icon
    /// is clicked, so every row and button is reset before being filled.
    /// </summary>
    void ShowMaterialInfo()
    {
        DownloadManager.GetInit().LoadTexture(m_nMaterialID, (Texture pic) =>
        {
            m_IconObj.GetComponent<UITexture>().mainTexture = pic;
        });

        MaterialTle tMaterialTle = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(m_nMaterialID);
        // Without a table entry, all texts are cleared and both the mission and craft sections are
        // hidden.
        if (tMaterialTle == null)
        {
            m_NameLabel.GetComponent<UILabel>().text = string.Empty;
            m_InfoLabel.GetComponent<UILabel>().text = string.Empty;
            m_NumLabel.GetComponent<UILabel>().text = string.Empty;

            toMissionObj.SetActive(false);
            toComposeObj.SetActive(false);
        }
        else
        {
            m_NameLabel.GetComponent<UILabel>().text = tMaterialTle.strName;
            m_InfoLabel.GetComponent<UILabel>().text = tMaterialTle.nDesc;

            LadiesAsset curAsset = Singleton<MaterialDepotHelper>.InStance().FindMaterial(m_nMaterialID);
            // The count label is built from language entry 50563, then the count, then entry
            // 50564. A material not in the depot shows 0.
            if (curAsset == null)
            {
                string lData1 = string.Empty;
                lData1 += Singleton<LanguageHelper>.InStance().FindLanguage(50563);
                lData1 += string.Format("{0}", 0);
                lData1 += Singleton<LanguageHelper>.InStance().FindLanguage(50564);
                m_NumLabel.GetComponent<UILabel>().text = lData1;
            }
            else
            {
                string lData1 = string.Empty;
                lData1 += Singleton<LanguageHelper>.InStance().FindLanguage(50563);
                lData1 += string.Format("{0}", curAsset.num);
                lData1 += Singleton<LanguageHelper>.InStance().FindLanguage(50564);
                m_NumLabel.GetComponent<UILabel>().text = lData1;
            }

            //初始化创建改造衣服按钮和消耗道具按钮
            for(int i = 0;i < BtnToMission.Count;i++)
            {
                ((Component)(((Component)BtnToMission[i]).transform.parent)).gameObject.SetActive(false) ;
                // Every mission row starts hidden, disabled and marked not cleared, so rows from a
                // previously shown material never stay visible.
                BtnToMission[i].isEnabled = false;
                LabMissionScore[i].text = "未通关";
            }

            //默认是改造衣服
            if (tMaterialTle.nLev <= 2)
            {
                toMissionObj.SetActive(true);
                toComposeObj.SetActive(false);

                //创建改造衣服按钮
                for (int i = 0; i < tMaterialTle.Origins.Count; i++)
                {
                    // Only two mission rows are filled. Returning here also ends ShowMaterialInfo,
                    // which skips nothing because this loop is the last work in the method.
                    if (i >= 2)
                        return;
                    // Origins holds mission IDs; an ID without a mission entry leaves its row
                    // hidden.
                    MissionHelper.MissionTle origin = Singleton<MissionHelper>.InStance().FindMissionTle(tMaterialTle.Origins[i]);

                    if (origin != null)
                    {
                        ((Component)(((Component)BtnToMission[i]).transform.parent)).gameObject.SetActive(true);
                        LabMissionID[i].text = origin.mMissionID.ToString() ;
                        LabMissionName[i].text = origin.mName;
                        
                        //找到关卡对应评分
                        MissionStatus curStatus = Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(origin.mMissionID);
                        if (curStatus != null)
                        {
                            // The stored score becomes a grade. Only C or better counts as cleared
                            // and enables the button that travels to the mission.
                            EMissionEvaLV nScore = Common.MissionEvaLvByScore(curStatus.score);

                            //通关标准
                            if (nScore >= EMissionEvaLV.EMISSIONEVA_LV_C)
                            {
                                LabMissionScore[i].text = GetStringFormScore(nScore);
                                BtnToMission[i].isEnabled = true;
                                // The mission ID is passed as the click argument and parsed back
                                // in ToMissionEvent.
                                BtnToMission[i].SetClickEvent(ToMissionEvent, origin.mMissionID);
                            }
                            else
                            {
                                LabMissionScore[i].text = "未通关";
                                BtnToMission[i].isEnabled = false;
                            }
                        }
                        else
                        {
                            LabMissionScore[i].text = "未通关";
                            BtnToMission[i].isEnabled = false;

                            // A row whose mission ID is 0 and that has no status is hidden again.
                            if (origin.mMissionID == 0)
                            {
                                ((Component)(((Component)BtnToMission[i]).transform.parent)).gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
            else
            {
                // Above level 2 the material is crafted: the right icon shows the product and the
                // left side shows the single ingredient from its recipe.
                toMissionObj.SetActive(false);
                toComposeObj.SetActive(true);

                //右边道具图标赋值
                DownloadManager.GetInit().LoadTexture(m_nMaterialID, (Texture pic) =>
                {
                    RightMaterialIcon.mainTexture = pic;
                });

                //通过道具id去找到道具需要的材料
                m_recMaterial = Singleton<MaterialRecipeHelper>.InStance().FindMaterialRecipe(this.m_nMaterialID);
                // Without a recipe, the craft section is shown but its ingredient icon, counts and
                // buttons keep their previous state.
                if (m_recMaterial != null)
                {
                     //自动提取需要的材料
                     DownloadManager.GetInit().LoadTexture(m_recMaterial.stuff, (Texture pic) =>
                    {
                        LeftMaterialIcon.mainTexture = pic;
                    });
                    // For example, a recipe needing 3 of the ingredient reads "X 3 =".
                    LeftMaterialNeedNum.text = "X " + m_recMaterial.stfNum + " =";

                    curAsset = Singleton<MaterialDepotHelper>.InStance().FindMaterial(m_recMaterial.stuff);
                    // An ingredient missing from the depot counts as zero owned, so crafting stays
                    // disabled. Owning 2 of a required 3 also disables it.
                    if (curAsset != null)
                    {
                        LeftMaterialNum.text = "拥有" + curAsset.num + "个";
                        //道具足够的情况下能点击合成
                        if (curAsset.num >= m_recMaterial.stfNum)
                        {
                            ComposeBtn.isEnabled = true;
                        }
                        else
                        {
                            ComposeBtn.isEnabled = false;
                        }
                    }
                    else
                    {
                        LeftMaterialNum.text = "拥有0个";
                        ComposeBtn.isEnabled = false;
                    }
                    // Clicking the ingredient icon shows that ingredient in this same panel
                    // through MaterialInfoEvent.
                    LetfMaterialBtn.SetClickEvent(MaterialInfoEvent, m_recMaterial.stuff);

                    ComposeBtn.SetClickEvent(ComposeEvent,string.Empty);
                }
            }

        }
    }

    /// <summary>
    /// 改造衣服按钮回调函数
    /// </summary>
    /// <param name="obj"></param>
    private void ToMissionEvent(object obj)
    {
        // Sets the player's current mission and the matching mission point, and switches nMap to
        // the point's map only when the point exists.
        Singleton<PlayerHelper>.InStance().mPoint = int.Parse(obj.ToString());
        GameData.m_nCurPoint = GameData.MissionID_To_MissionPointID(Singleton<PlayerHelper>.InStance().mPoint);
        MissionPoint point = Singleton<MapHelper>.InStance().FindMapMissionPoint(GameData.m_nCurPoint);
        if (point != null)
        {
            Singleton<PlayerHelper>.InStance().nMap = point.nMap;
        }

        // The loading overlay opens first, and ToWorldMap runs 1.45 s later. Invoke finds the
        // method by its name string, so renaming ToWorldMap breaks this call.
        SmallLoading.GetInit().Open(5f, true);
        Invoke("ToWorldMap", 1.45f);
    }

    /// <summary>
    /// 返回主界面回调函数
    /// </summary>
    private void ToWorldMap()
    {
        // Closes the info, clothing-compose and depot panels before opening and resetting the
        // world map, then asks Base to change level.
        Base.GetInit().GetWindow("Panel-MaterialInfo").SetActive(false);
        Base.GetInit().GetWindow("Panel-ClothingCompose").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-ClothingCompose").SetActive(false);
        Base.GetInit().GetWindow("Panel-Material-Depot").SetActive(false);

        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// 切换道具回调函数
    /// </summary>
    /// <param name="obj"></param>
    private void MaterialInfoEvent(object obj)
    {
        // Switches to another material without changing m_nSrc, so ToStreet still closes the
        // window that first opened the panel.
        m_nMaterialID = int.Parse(obj.ToString());
        ShowMaterialInfo();
    }

    /// <summary>
    /// 合成回调函数
    /// </summary>
    /// <param name="obj"></param>
    private void ComposeEvent(object obj)
    {
        // Depends on m_recMaterial from the last ShowMaterialInfo call, since the compose button
        // is wired only when a recipe was found.
        CSAskMaterialMake tMsg = new CSAskMaterialMake();
        tMsg.id = m_recMaterial.id;
        UnityHttpHelper.InStance().Post(tMsg, 10000, (JObject resp) =>
        {
            int nRet = (int)resp["result"];
            if (nRet == (int)CSResult.SUCCESS)
            {
                // The reply carries absolute counts for the spent ingredient and the product,
                // which overwrite the local counts rather than being added to them.
                int nSrc = (int)resp["src"];
                int nSrcNum = (int)resp["srcNum"];
                int nDst = (int)resp["dst"];
                int nDstNum = (int)resp["dstNum"];
                // An ingredient missing from the local depot is not added, while a missing product
                // is added with the returned count.
                LadiesAsset curAset = Singleton<MaterialDepotHelper>.InStance().FindMaterial(nSrc);
                if (curAset != null)
                {
                    curAset.num = nSrcNum;
                }
                LadiesAsset asset = Singleton<MaterialDepotHelper>.InStance().FindMaterial(nDst);
                if (asset == null)
                {
                    Singleton<MaterialDepotHelper>.InStance().AddMaterial(nDst, nDstNum);
                }
                else
                {
                    asset.num = nDstNum;
                }

                ItemDesc desc = new ItemDesc();
                desc.type = (int)EGameItemType.EITEM_TYPE_MATERIAL;
                // The popup item is filled with nDst and 1, not with dstNum.
                desc.FillParam(nDst, 1);
                GameData.ShowItemGet(desc);
                this.gameObject.SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);
                //刷新材料合成界面
                Base.GetInit().GetWindow("Panel-ClothingCompose").SendMessage("RefreshUI", SendMessageOptions.DontRequireReceiver);
                // Sending OnEnable makes the depot list rebuild its rows from the updated counts.
                Base.GetInit().GetWindow("Panel-Material-Depot").SendMessage("OnEnable", SendMessageOptions.DontRequireReceiver);
                StatAgent.onEvent(72.ToString());
            }
            else
            {
                GameData.ShowNotice(nRet);
            }
        });
    }
    /// <summary>
    /// Maps grades C to SSS to their letters; any other grade keeps the default text also used for
    /// uncleared rows.
    /// </summary>
    private string GetStringFormScore(EMissionEvaLV lv)
    {
        string sLv = "未通关";
        switch(lv)
        {
            case EMissionEvaLV.EMISSIONEVA_LV_C:
                {
                    sLv = "C";
                    break;
                }
            case EMissionEvaLV.EMISSIONEVA_LV_B:
                {
                    sLv = "B";
                    break;
                }
            case EMissionEvaLV.EMISSIONEVA_LV_A:
                {
                    sLv = "A";
                    break;
                }
            case EMissionEvaLV.EMISSIONEVA_LV_S:
                {
                    sLv = "S";
                    break;
                }
            case EMissionEvaLV.EMISSIONEVA_LV_SS:
                {
                    sLv = "SS";
                    break;
                }
            case EMissionEvaLV.EMISSIONEVA_LV_SSS:
                {
                    sLv = "SSS";
                    break;
                }

        }

        return sLv;
    }

    /// <summary>
    /// Entry point from a depot row. Toggling the street button off and on runs its components'
    /// OnDisable and OnEnable again before the panel is rebuilt. RefreshNewbie goes to this object
    /// and all its children.
    /// </summary>
    void SetMaterialID_1(int nID)
    {
        this.m_nMaterialID = nID;
        this.m_nSrc = 1;
        ((Collider)m_Button_ToStreet.GetComponent<BoxCollider>()).enabled = true;
        this.m_Button_ToStreet.SetActive(false);
        this.m_Button_ToStreet.SetActive(true);
        ShowMaterialInfo();
        this.BroadcastMessage("RefreshNewbie", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Same as SetMaterialID_1 but records source 2, so ToStreet closes the clothing-compose
    /// window.
    /// </summary>
    void SetMaterialID_2(int nID)
    {
        this.m_nMaterialID = nID;
        this.m_nSrc = 2;
        ((Collider)m_Button_ToStreet.GetComponent<BoxCollider>()).enabled = true;
        this.m_Button_ToStreet.SetActive(false);
        this.m_Button_ToStreet.SetActive(true);
        ShowMaterialInfo();
        this.BroadcastMessage("RefreshNewbie", SendMessageOptions.DontRequireReceiver);
    }

    // 去商业街买材料, 关闭时回到来源 (1: 材料仓库, 2: 服饰制作)
    void ToStreet()
    {
        gameObject.SetActive(false);
        Base.GetInit().GetWindow(m_nSrc == 1 ? "Panel-Material-Depot" : "Panel-ClothingCompose").SetActive(false);
        Base.GetInit().GetWindow("Panel-Street").SetActive(true);
        Base.GetInit().GetWindow("Panel-Street").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Street").SendMessage("SetSource", m_nSrc, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetScene("Street-Scene").SetActive(true);
        Base.GetInit().GetScene("Street-Scene").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Receives the ScaleEnd message that ComposeEvent sends to this GameObject and does nothing
    /// with it.
    /// </summary>
    void ScaleEnd()
    {
    }
}
