/*
 * Builds a layered character out of NGUI UITexture sprites parented under m_PosObj, keeps its face
 * blinking, and swaps a background behind it. Reset stores an AvtData and runs CreateAll, which
 * instantiates the body, the face variants and the default dress and hair from Resources, sends
 * one LoadClothingRes message per worn ID, and then shows the defaults wherever no clothing covers
 * them. Worn items arrive as ClothingResInfo in SetClothingResource, which picks the body part
 * from the ID divided by 1000, instantiates front and back layers through the Change_ methods,
 * restarts score-star effects and can tint the item. DebusClothing, DeleteAttire and HideAll
 * remove items and the background again. LoadClothingRes, SetClothingResource and DebusClothing
 * also write their changes into GameData when m_bWriteAvtData is set.
 */
using System.Collections.Generic;

using UnityEngine;




/// <summary>
/// Many private methods here, such as Reset, HideAll, ShowGirl, DebusClothing, ChangeClothing and
/// SetClothingResource, are never called inside the class. Unity's SendMessage can reach them by
/// name, the way SetAttire reaches LoadClothingRes. Renaming one breaks any caller that uses its
/// name as a string.
/// </summary>
public class ClothingManager : MonoBehaviour
{
    /// <summary>
    /// May be left unassigned in the Inspector; Particle_Show and Particle_Hide then do nothing.
    /// </summary>
    public GameObject m_Particle_Obj;

    /// <summary>
    /// Each star is optional and is only restarted, never created or positioned here, when
    /// SetClothingResource equips the matching part. Socks and shoes each restart two stars;
    /// headdress, earrings, necklace, bracelet, waist, anklet and special items restart none.
    /// </summary>
    public GameObject ScoreStarOVERCOAT;
    public GameObject ScoreStarCLOTH;
    public GameObject ScoreStarPANTS;
    public GameObject ScoreStarDRESS;
    public GameObject ScoreStarHAIR;
    public GameObject ScoreStarSOCKS1;
    public GameObject ScoreStarSOCKS2;
    public GameObject ScoreStarSHOOES1;
    public GameObject ScoreStarSHOOES2;
    public GameObject ScoreStarBAG;


    /// <summary>
    /// Used twice for every sprite. It scales the pixel offset that places the sprite and it
    /// multiplies the sprite's localScale, so position and size shrink together. For example, with
    /// an offset left of 100 and top of 200, the world offset is about (0.0401, -0.0802) before
    /// m_PosObj's position is added.
    /// </summary>
    public float m_ftScale = 0.385f;
    /// <summary>
    /// Anchor and parent for every body, face and clothing sprite; its Animator, if present, plays
    /// the show, toScore, toCenter and toLeft states. Sprites are placed relative to its world
    /// position at the moment they are created.
    /// </summary>
    public GameObject m_PosObj;

    /// <summary>
    /// Created once by Create_Body and never destroyed in this class, so later Reset calls reuse
    /// it.
    /// </summary>
    private GameObject m_Body_Obj;
    private GameObject m_Eye_Close;

    private GameObject m_BG_Obj;

    /// <summary>
    /// Default dress and hair sprites, created hidden. InitAttire_Detect shows them when the
    /// matching slots are empty, and the Change_ methods for dresses, coats and front hair hide
    /// them again.
    /// </summary>
    private GameObject m_Init_Dress_Obj;
    private GameObject m_Init_Hair_Front;
    private GameObject m_Init_Hair_Back;

    /// <summary>
    /// One field per visible layer of worn clothing; null means the slot is empty. Change_ methods
    /// replace them, Debus_ methods destroy them, and InitAttire_Detect and SetAttireColor test
    /// them for null. Each field is set back to null right after Destroy because Unity destroys the
    /// object only at the end of the frame.
    /// </summary>
    private GameObject m_Hair_Back_Obj;
    private GameObject m_Hair_Front_Obj;
    private GameObject m_OnePieceDress_Obj;
    private GameObject m_OnePieceDress_Back_Obj;
    private GameObject m_Coat_Back_Obj;
    private GameObject m_Coat_Front_Obj;
    private GameObject m_UpDress_Obj;
    private GameObject m_UpDress_Back_Obj;
    private GameObject m_DownDress_Obj;
    private GameObject m_DownDress_Back_Obj;
    private GameObject m_Stocking_Obj;
    private GameObject m_Shoes_Obj;
    private GameObject m_Deck_Head_Obj;
    private GameObject m_Deck_Head_Back_Obj;
    private GameObject m_Deck_Ear_Obj;
    private GameObject m_Deck_Neck_Obj;
    private GameObject m_Deck_Hand_Obj;
    private GameObject m_Deck_Hand_Back_Obj;
    private GameObject m_Deck_Middle_Obj;
    private GameObject m_Deck_Leg_Obj;
    private GameObject m_Deck_Other_Obj;
    private GameObject m_Deck_Other_Back_Obj;
    private GameObject m_Deck_Bag_Obj;

    // 当前 AvtData
    private AvtData m_Data;
    // 上一次 BG 资源
    private int m_nBG_Res_ID = -1;

    // 眼睛、嘴巴、纹身 GameObject
    private List<GameObject> m_EyeList = new List<GameObject>();
    /// <summary>
    /// Index i holds the sprite loaded from prefab-mouth-i, so AvtData.nMouth_ID selects an entry
    /// by position; the same holds for m_EyeList and m_TattooList.
    /// </summary>
    private List<GameObject> m_MouthList = new List<GameObject>();
    private List<GameObject> m_TattooList = new List<GameObject>();

	// 眨眼控制
    private float m_ftEyeInterval = 5.0f;
    /// <summary>
    /// Positive while the eyes are closed and counting down; set to -1 while they are open. It
    /// starts at 0.1, but UpdateEye does nothing until m_Eye_Close exists, and ShowFaceDetail sets
    /// it to -1 before any blink can run.
    /// </summary>
    private float m_ftEyeCloseDuration = 0.1f;
    /// <summary>
    /// Time.time of the last blink start, or of the last ShowFaceDetail. The next blink starts once
    /// m_ftEyeInterval seconds have passed since this value.
    /// </summary>
    private float m_ftLastEyeTime;

    /// <summary>
    /// Found by the "GameData" tag on first use and reused afterwards; every Create_ method needs
    /// it to look up sprite offsets.
    /// </summary>
    private GameObject m_GameData;

    //是否需要给DLC服饰染色
    public bool m_bChangeColor = false;
    /// <summary>
    /// When false, equipping and removing items changes only the visible sprites. The avatar record
    /// in GameData is left untouched, and Reset does not overwrite GameData.m_Avt.
    /// </summary>
    public bool m_bWriteAvtData = true;

    /// <summary>
    /// Tint applied by SetAttireColor. The default sets all four channels, alpha included, to 0.5.
    /// </summary>
    public Color m_Color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

    /// <summary>
    /// Blinking is the only per-frame work; dressing happens only when messages arrive.
    /// </summary>
    void Update()
    {
		// 眨眼更新
        UpdateEye();
    }

	// 显示伴随特效
    void Particle_Show()
    {
        // The particle object is optional, so a missing reference is skipped rather than treated
        // as an error.
        if (null == m_Particle_Obj)
        {
            return;
        }

        m_Particle_Obj.SetActive(true);
    }

	// 隐藏伴随特效
    void Particle_Hide()
    {
        if (null == m_Particle_Obj)
        {
            return;
        }

        m_Particle_Obj.SetActive(false);
    }

	// 眨眼更新
    void UpdateEye()
    {
        // m_Eye_Close is created only by CreateAll, which runs only from Reset after m_Data is
        // assigned. This guard therefore also keeps the code below from reading m_Data before it
        // exists.
        if (null == m_Eye_Close)
        {
            return;
        }

        // Closed phase. Time.deltaTime is subtracted each frame until the value drops below zero;
        // then it is pinned to -1 so this branch stops, and the chosen open eye is shown again.
        if (m_ftEyeCloseDuration > 0.0f)
        {
            m_ftEyeCloseDuration -= Time.deltaTime;
            if (m_ftEyeCloseDuration < 0.0f)
            {
                m_ftEyeCloseDuration = -1.0f;
                m_Eye_Close.SetActive(false);
                // nEye_ID must be a valid index into m_EyeList here, unlike in ShowFaceDetail,
                // which only compares it.
                m_EyeList[m_Data.nEye_ID].SetActive(true);
            }
        }
        else
        {
            // Open phase. A new blink starts when the interval has passed since the last one. For
            // example, with m_ftLastEyeTime 10 and an interval of 4, the eyes close on the first
            // frame after Time.time 14.
            if (m_ftLastEyeTime + m_ftEyeInterval < Time.time)
            {
                m_ftLastEyeTime = Time.time;
                // Each blink draws the wait before the following one, from 3 to 5 seconds, so
                // blinks do not fall into a fixed rhythm.
                m_ftEyeInterval = UnityEngine.Random.Range(3.0f, 5.0f);

                // Closes the eyes for about 0.1 seconds: the closed-eye sprite is shown and the
                // current open eye is hidden until the countdown above runs out.
                m_ftEyeCloseDuration = 0.1f;
                m_Eye_Close.SetActive(true);
                m_EyeList[m_Data.nEye_ID].SetActive(false);
            }
        }
    }

    // 从 assetBundle 中加载好资源后
    void LoadClothingRes(int nID)
    {
        // 某些部件新装备上之前为0
        if (nID == 0)
        {
            return;
        }

        // The part is the ID's thousands value, found by integer division. For example, ID 3005
        // gives part value 3, and IDs 3000 to 3999 all map to the same part.
        AttireTle.EAvtPart enEavtPart = (AttireTle.EAvtPart)(nID / 1000);

        // The ID is recorded before the visuals exist. This method does not instantiate anything;
        // sprites appear only when SetClothingResource receives the loaded resource for the ID.
        if (m_bWriteAvtData)
        {
            GameData.ModifyAvtInfo(enEavtPart, nID);
        }

        // A one-piece dress and the top/bottom pair cannot be recorded together. Equipping a top
        // or bottom clears the dress slot, and equipping a dress clears both the top and bottom
        // slots, matching what the Change_ methods do to the sprites.
        switch( enEavtPart)
        {
			case AttireTle.EAvtPart.CLOTH:
				if (m_bWriteAvtData)
				{
					GameData.ModifyAvtInfo(AttireTle.EAvtPart.DRESS, 0);
				}
				break;

            case AttireTle.EAvtPart.PANTS:
				if (m_bWriteAvtData)
				{
					GameData.ModifyAvtInfo(AttireTle.EAvtPart.DRESS, 0);
				}
                break;

            case AttireTle.EAvtPart.DRESS:
				if (m_bWriteAvtData)
					{
						GameData.ModifyAvtInfo(AttireTle.EAvtPart.CLOTH, 0);
						GameData.ModifyAvtInfo(AttireTle.EAvtPart.PANTS, 0);
					}
                break;
			default:
			    break;
        }
    }

    // 加载新衣服
    void SetAttire()
    {
        // SendMessage calls LoadClothingRes synchronously on every component of this GameObject
        // that defines it, this class included. DontRequireReceiver avoids an error when none
        // does. Empty slots send 0, which LoadClothingRes ignores.
        SendMessage("LoadClothingRes", m_Data.nHair_ID, SendMessageOptions.DontRequireReceiver);
        SendMessage("LoadClothingRes", m_Data.nCoat_ID, SendMessageOptions.DontRequireReceiver);
        SendMessage("LoadClothingRes", m_Data.nUpDress_ID, SendMessageOptions.DontRequireReceiver);
        SendMessage("LoadClothingRes", m_Data.nDownDress_ID, SendMessageOptions.DontRequireReceiver);
        SendMessage("LoadClothingRes", m_Data.nOnePieceDress_ID, SendMessageOptions.DontRequireReceiver);
        SendMessage("LoadClothingRes", m_Data.nStocking_ID, SendMessageOptions.DontRequireReceiver);
        SendMessage("LoadClothingRes", m_Data.nShoes_ID, SendMessageOptions.DontRequireReceiver);
        SendMessage("LoadClothingRes", m_Data.nDeck_Head_ID, SendMessageOptions.DontRequireReceiver);
        SendMessage("LoadClothingRes", m_Data.nDeck_Ear_ID, SendMessageOptions.DontRequireReceiver);
        SendMessage("LoadClothingRes", m_Data.nDeck_Neck_ID, SendMessageOptions.DontRequireReceiver);
        SendMessage("LoadClothingRes", m_Data.nDeck_Hand_ID, SendMessageOptions.DontRequireReceiver);
        SendMessage("LoadClothingRes", m_Data.nDeck_Middle_ID, SendMessageOptions.DontRequireReceiver);
        SendMessage("LoadClothingRes", m_Data.nDeck_Leg_ID, SendMessageOptions.DontRequireReceiver);
        SendMessage("LoadClothingRes", m_Data.nDeck_Other_ID, SendMessageOptions.DontRequireReceiver);
        SendMessage("LoadClothingRes", m_Data.nDeck_Bag_ID, SendMessageOptions.DontRequireReceiver);
    }

    // 生成基本部件
    void CreateAll()
    {
        // Order matters. The face objects must exist before ShowFaceDetail uses m_Eye_Close and
        // the lists, and the default dress and hair must exist before InitAttire_Detect calls
        // SetActive on them. Each Create_ method returns early if its objects already exist, so a
        // repeated Reset does not duplicate sprites.
        Create_Body();
        Create_Eye_Close();
        Create_Eye();
        Create_Mouth();
        Create_Tattoo();
        CreateInitDress();
        CreateInitHair();
        


        // 生成 init 衣服
        SetAttire();

        // 设置头发和衣服的显示逻辑
        InitAttire_Detect();
		
		// 设置眼睛和嘴巴纹身是否显示
        ShowFaceDetail(false);
    }

	// 显示局部细节
    void ShowFaceDetail(bool bRefreshData)
    {
        // With true, the face IDs are refreshed from PlayerHelper into m_Data before display;
        // CreateAll passes false and uses the IDs already in the AvtData given to Reset.
        if (bRefreshData)
        {
            m_Data.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
            m_Data.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth;
            m_Data.nTattoo_ID = Singleton<PlayerHelper>.InStance().mAdorn;
        }

        // Only the entry whose index equals the ID is shown and all others are hidden. An ID
        // outside the list, for example -1 or 20, hides every eye without an error.
        for (int i = 0; i < m_EyeList.Count; ++i)
        {
			if(m_Data.nEye_ID == i)
			{
				m_EyeList[i].SetActive(true);
			}
			else
			{
				m_EyeList[i].SetActive(false);
			}
        }
		
        // Showing a face also restarts the blink: the eyes are forced open, the countdown is
        // disabled, and the next blink waits a full interval from now.
        m_Eye_Close.SetActive(false);
        m_ftEyeCloseDuration = -1.0f;
        m_ftLastEyeTime = Time.time;


        // Mouths follow the same index rule as eyes, so a mouth ID beyond the created count shows
        // no mouth.
        for (int i = 0; i < m_MouthList.Count; ++i)
        {
			if(m_Data.nMouth_ID == i)
			{
				m_MouthList[i].SetActive(true);
			}
			else
			{
				m_MouthList[i].SetActive(false);
			}
        }

        // Tattoos use the same rule; with 10 prefab slots, a tattoo ID of 10 or more shows none.
        for (int i = 0; i < m_TattooList.Count; ++i)
        {
			if(m_Data.nTattoo_ID == i)
			{
				m_TattooList[i].SetActive(true);
			}
			else
			{
				m_TattooList[i].SetActive(false);
			}
        }

    }


	// 设置头发和衣服的显示逻辑
    void InitAttire_Detect()
    {
        // 没有前发
        if (null == m_Hair_Front_Obj)
        {
            // Both default hair halves follow the front-hair slot only; whether back hair is worn
            // is not checked.
            m_Init_Hair_Front.SetActive(true);
            m_Init_Hair_Back.SetActive(true);
        }

        // The default dress is shown only when a coat front, one-piece dress, top and bottom are
        // all absent. This method only ever turns defaults on; hiding them is left to the Change_
        // methods.
        if (null == m_Coat_Front_Obj)
        {
            if (null == m_OnePieceDress_Obj)
            {
                if (null == m_UpDress_Obj)
                {
                    if (null == m_DownDress_Obj)
                    {
                        m_Init_Dress_Obj.SetActive(true);
                    }
                }
            }
        }
    }
	
	// 人物提示需要
    void ShowGirl()
    {
        // Turning the object off and back on re-runs its OnEnable handlers and resets its Animator
        // before the show state is played, so the intro replays even if the character is already
        // visible.
        m_PosObj.SetActive(false);
        m_PosObj.SetActive(true);
        if (null != m_PosObj.GetComponent<Animator>())
        {
            m_PosObj.GetComponent<Animator>().Play("show");
        }
    }
	
	// 移动到积分面板
    void MoveToScorePos()
    {
        // Each of these movement helpers only plays an Animator state and does nothing if m_PosObj
        // has no Animator; HideGirl, by contrast, deactivates the whole character.
        if (null != m_PosObj.GetComponent<Animator>())
        {
            m_PosObj.GetComponent<Animator>().Play("toScore");
        }
    }
	
	// 隐藏人物
    void HideGirl()
    {
        m_PosObj.SetActive(false);
    }
	
	
    void ToCenter()
    {
        if (null != m_PosObj.GetComponent<Animator>())
        {
            m_PosObj.GetComponent<Animator>().Play("toCenter");
        }
    }

    void ToLeft()
    {
        if (null != m_PosObj.GetComponent<Animator>())
        {
            m_PosObj.GetComponent<Animator>().Play("toLeft");
        }
    }

    // AvtData 设置
    void Reset(AvtData data)
    {
        // The AvtData reference is kept as given, and later face and clothing changes write into
        // this same object.
        m_Data = data;
        if (m_bWriteAvtData)
        {
            // Also makes the data the global avatar record, unless m_bWriteAvtData turns off
            // writing to GameData.
            GameData.m_Avt = data;
        }

        // CreateAll builds anything missing and then dresses the character from the new data. Body
        // and face sprites made by an earlier Reset are reused, not rebuilt.
        CreateAll();
    }
	
	// 打碎所有装备
    public void DeleteAttire(bool bUnloadAssetBundle)
    {
        // Removes every worn layer but leaves the body, face and default dress and hair as they
        // are. InitAttire_Detect is not called here, so hidden defaults stay hidden until
        // something calls it.
        Debus_Coat();
        Debus_Hair();
        Debus_OnePieceDress();
        Debus_UpDress();
        Debus_DownDress();
        Debus_Stocking();
        Debus_Shoes();
        Debus_Deck_Head();
        Debus_Deck_Ear();
        Debus_Deck_Neck();
        Debus_Deck_Hand();
        Debus_Deck_Middle();
        Debus_Deck_Leg();
        Debus_Deck_Other();
        Debus_Deck_Bag();

        // With true, ClothingResManager is also told to drop its bundle entries for the IDs in
        // m_Data, so Reset must have run first. Slots that hold 0 are passed to it as they are.
        if (bUnloadAssetBundle)
        {
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nHair_ID);
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nCoat_ID);
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nUpDress_ID);
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nDownDress_ID);
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nOnePieceDress_ID);
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nStocking_ID);
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nShoes_ID);
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nDeck_Head_ID);
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nDeck_Ear_ID);
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nDeck_Neck_ID);
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nDeck_Hand_ID);
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nDeck_Middle_ID);
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nDeck_Leg_ID);
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nDeck_Other_ID);
            ClothingResManager.GetInit().DelAssetBundleInfo(m_Data.nDeck_Bag_ID);
        }
    }

	// 隐藏全部资源
    void HideAll()
    {
        // Full teardown: worn clothing and its bundles go first, then the background and the
        // objects held by DownloadManager.
        DebugLogManager.Log("ClothingManager 接收到 HideAll 消息");
        DeleteAttire(true);


        // The background is destroyed here as well as replaced in Change_BG's callback, and the
        // field is cleared so that callback sees no old background.
        if (null != m_BG_Obj)
        {
            Destroy(m_BG_Obj);
            m_BG_Obj = null;
        }
        DownloadManager.GetInit().ClearAllObj();
        // Resetting to -1 makes the next Change_BG load its background even if it has the same ID
        // as the one just removed.
        m_nBG_Res_ID = -1;
    }

	// 创建裸体
    void Create_Body()
    {
        // The body is created only once per component lifetime; later calls keep the existing
        // sprite.
        if (null != m_Body_Obj)
        {
            return;
        }
        // The tag lookup runs only while m_GameData is still null.
        if (null == m_GameData)
        {
            m_GameData = GameObject.FindWithTag("GameData");
        }
        
        // The offset for a sprite is looked up by its image file name. Its left and top values
        // become the position and its width and height become the UITexture size.
        ClothingOffset offset = m_GameData.GetComponent<GameData>().GetClothingOffset("body.png");
        // The top value is negated because it counts downward while Unity's y axis points up. The
        // two multiplications turn it into world units scaled by m_ftScale before m_PosObj's
        // position is added.
        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;
        
        try
        {
            // Resources.Load returns null when the asset is missing; the if below then skips
            // creation and m_Body_Obj stays null.
            Object clothing = Resources.Load("clothing/prefab/body/prefab-body") as Object;
            if (clothing)
            {
                m_Body_Obj = Instantiate(clothing, pos, Quaternion.identity) as GameObject;
                m_Body_Obj.GetComponent<UITexture>().width = offset.nWidth;
                m_Body_Obj.GetComponent<UITexture>().height = offset.nHeight;
                // Scale is applied before parenting. The Transform.parent setter keeps world
                // position, rotation and scale, so the sprite stays at pos with its prefab scale
                // times m_ftScale.
                m_Body_Obj.transform.localScale *= m_ftScale;
                m_Body_Obj.transform.parent = m_PosObj.transform;
            }
        }
        catch (System.Exception ex)
        {
        }
    }

	// 创建眨眼状态的眼睛
    void Create_Eye_Close()
    {
        // Like the body, the closed-eye sprite is built once; UpdateEye waits for this field
        // before blinking.
        if (null != m_Eye_Close)
        {
            return;
        }
        if (null == m_GameData)
        {
            m_GameData = GameObject.FindWithTag("GameData");
        }
        
        ClothingOffset offset = m_GameData.GetComponent<GameData>().GetClothingOffset("eye-close.png");
        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;
        
        try
        {
            Object clothing = Resources.Load("clothing/prefab/body/prefab-eye-close") as Object;
            if (clothing)
            {
                m_Eye_Close = Instantiate(clothing, pos, Quaternion.identity) as GameObject;
                m_Eye_Close.GetComponent<UITexture>().width = offset.nWidth;
                m_Eye_Close.GetComponent<UITexture>().height = offset.nHeight;
                m_Eye_Close.transform.localScale *= m_ftScale;
                m_Eye_Close.transform.parent = m_PosObj.transform;
                // Created hidden; UpdateEye shows it only for the short closed phase of a blink.
                m_Eye_Close.SetActive(false);
            }
        }
        catch (System.Exception ex)
        {
        }
    }

	// 创建眼睛
    void Create_Eye()
    {
        // A non-empty list means the eyes were built by an earlier Reset, so they are not loaded
        // again.
        if (m_EyeList.Count > 0)
        {
            return;
        }
        
        // Up to 13 variants are tried, numbered from 0.
        for (int i = 0; i < 13; ++i)
        {
            if (null == m_GameData)
            {
                m_GameData = GameObject.FindWithTag("GameData");
            }
            
            // The offset is looked up before the prefab load, so it is fetched even for the index
            // at which loading stops.
            ClothingOffset offset = m_GameData.GetComponent<GameData>().GetClothingOffset(string.Format("eye-{0}.png", i));
            Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
            pos *= 0.00104166667f;
            pos *= m_ftScale;
            pos += m_PosObj.transform.position;

            try
            {
                Object clothing = Resources.Load(string.Format("clothing/prefab/body/prefab-eye-{0}", i)) as Object;
                // Loading stops at the first missing prefab. If prefabs 0 to 8 exist, nine eyes
                // are created; a gap at 5 stops at five eyes even when 6 exists. Eye IDs must
                // therefore stay below the count actually created.
                if (null == clothing)
                {
                    break;
                }

                GameObject eye = Instantiate(clothing, pos, Quaternion.identity) as GameObject;
                eye.GetComponent<UITexture>().width = offset.nWidth;
                eye.GetComponent<UITexture>().height = offset.nHeight;
                eye.transform.localScale *= m_ftScale;
                eye.transform.parent = m_PosObj.transform;
                // Every variant starts hidden, and ShowFaceDetail later shows the one selected by
                // the avatar data.
                eye.SetActive(false);

                // The list index equals the prefab number i because variants are added in order
                // and the loop stops at the first gap.
                m_EyeList.Add(eye);
            }
            catch (System.Exception ex)
            {
            }
        }
    }

	
	// 创建嘴巴
    void Create_Mouth()
    {
        // Mouths follow the eye pattern: built once, up to 13 numbered prefabs, stopping at the
        // first missing one.
        if (m_MouthList.Count > 0)
        {
            return;
        }
      
        for (int i = 0; i < 13; ++i)
        {
            if (null == m_GameData)
            {
                m_GameData = GameObject.FindWithTag("GameData");
            }
            
            ClothingOffset offset = m_GameData.GetComponent<GameData>().GetClothingOffset(string.Format("mouth-{0}.png", i));
            Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
            pos *= 0.00104166667f;
            pos *= m_ftScale;
            pos += m_PosObj.transform.position;

            try
            {
                Object clothing = Resources.Load(string.Format("clothing/prefab/body/prefab-mouth-{0}", i)) as Object;
                if (null == clothing)
                {
                    break;
                }

                GameObject mouth = Instantiate(clothing, pos, Quaternion.identity) as GameObject;
                mouth.GetComponent<UITexture>().width = offset.nWidth;
                mouth.GetComponent<UITexture>().height = offset.nHeight;
                mouth.transform.localScale *= m_ftScale;
                mouth.transform.parent = m_PosObj.transform;
                mouth.SetActive(false);

                m_MouthList.Add(mouth);
            }
            catch (System.Exception ex)
            {
            }
        }
    }
    void Create_Tattoo()
    {
        if (m_TattooList.Count > 0)
        {
            return;
        }
      
        // Tattoos allow only 10 numbered prefabs, 0 to 9, and otherwise follow the eye and mouth
        // pattern.
        for (int i = 0; i < 10; ++i)
        {
            if (null == m_GameData)
            {
                m_GameData = GameObject.FindWithTag("GameData");
            }
            
            ClothingOffset offset = m_GameData.GetComponent<GameData>().GetClothingOffset(string.Format("tattoo-{0}.png", i));
            Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
            pos *= 0.00104166667f;
            pos *= m_ftScale;
            pos += m_PosObj.transform.position;

            try
            {
                Object clothing = Resources.Load(string.Format("clothing/prefab/body/prefab-tattoo-{0}", i)) as Object;
                if (null == clothing)
                {
                    break;
                }

                GameObject tattoo = Instantiate(clothing, pos, Quaternion.identity) as GameObject;
                tattoo.GetComponent<UITexture>().width = offset.nWidth;
                tattoo.GetComponent<UITexture>().height = offset.nHeight;
                tattoo.transform.localScale *= m_ftScale;
                tattoo.transform.parent = m_PosObj.transform;
                tattoo.SetActive(false);

                m_TattooList.Add(tattoo);
            }
            catch (System.Exception ex)
            {
            }
        }
    }

	// 创建 init-dress
    void CreateInitDress()
    {
        // The default dress is built once and kept hidden; InitAttire_Detect decides when it
        // shows.
        if (null != m_Init_Dress_Obj)
        {
            return;
        }
        if (null == m_GameData)
        {
            m_GameData = GameObject.FindWithTag("GameData");
        }
        
        ClothingOffset offset = m_GameData.GetComponent<GameData>().GetClothingOffset("init-dress.png");
        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;
        
        try
        {
            Object clothing = Resources.Load("clothing/prefab/init-dress/prefab-init-dress") as Object;
            if (clothing)
            {
                m_Init_Dress_Obj = Instantiate(clothing, pos, Quaternion.identity) as GameObject;
                m_Init_Dress_Obj.GetComponent<UITexture>().width = offset.nWidth;
                m_Init_Dress_Obj.GetComponent<UITexture>().height = offset.nHeight;
                m_Init_Dress_Obj.transform.localScale *= m_ftScale;
                m_Init_Dress_Obj.transform.parent = m_PosObj.transform;
                // Hidden at creation so that it never briefly shows under clothing that is already
                // worn.
                m_Init_Dress_Obj.SetActive(false);
            }
        }
        catch (System.Exception ex)
        {
        }
    }

	// 创建 init-hair
    void CreateInitHair()
    {
        // CreateInitHair returns if either half exists, so the pair is built together or not at
        // all.
        if (null != m_Init_Hair_Front)
        {
            return;
        }
        
        if (null != m_Init_Hair_Back)
        {
            return;
        }
        
        if (null == m_GameData)
        {
            m_GameData = GameObject.FindWithTag("GameData");
        }

        ClothingOffset offset = m_GameData.GetComponent<GameData>().GetClothingOffset("init-hair-front.png");
        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;
        
        try
        {
            Object clothing = Resources.Load("clothing/prefab/init-hair/prefab-init-hair-front") as Object;
            if (clothing)
            {
                m_Init_Hair_Front = Instantiate(clothing, pos, Quaternion.identity) as GameObject;
                m_Init_Hair_Front.GetComponent<UITexture>().width = offset.nWidth;
                m_Init_Hair_Front.GetComponent<UITexture>().height = offset.nHeight;
                m_Init_Hair_Front.transform.localScale *= m_ftScale;
                m_Init_Hair_Front.transform.parent = m_PosObj.transform;
                m_Init_Hair_Front.SetActive(false);

                // The back half is loaded only after the front half was created, and it gets its
                // own offset entry.
                offset = m_GameData.GetComponent<GameData>().GetClothingOffset("init-hair-back.png");
                pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
                pos *= 0.00104166667f;
                pos *= m_ftScale;
                pos += m_PosObj.transform.position;

                try
                {
                    // A failure on the back half is caught by the inner handler, so the front half
                    // already created is kept.
                    Object clothingBack = Resources.Load("clothing/prefab/init-hair/prefab-init-hair-back") as Object;
                    if (clothingBack)
                    {
                        m_Init_Hair_Back = Instantiate(clothingBack, pos, Quaternion.identity) as GameObject;
                        m_Init_Hair_Back.GetComponent<UITexture>().width = offset.nWidth;
                        m_Init_Hair_Back.GetComponent<UITexture>().height = offset.nHeight;
                        m_Init_Hair_Back.transform.localScale *= m_ftScale;
                        m_Init_Hair_Back.transform.parent = m_PosObj.transform;
                        m_Init_Hair_Back.SetActive(false);
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
        }
        catch (System.Exception ex)
        {
        }
    }

    /////////////////////////////////////////////////////////////////////////////

	// 切换背景
    void Change_BG_1v1_Play()
    {
        // These three entry points select a background by a fixed resource ID and pass it to
        // Change_BG.
        Change_BG(100);
    }
    void Change_BG_MissionScore()
    {
        Change_BG(101);
    }
    void Change_BG_1v1_Result()
    {
        Change_BG(102);
    }

	// 切换背景
    void Change_BG(int nResID)
    {
        // Asking again for the background already shown does nothing. The ID changes only in the
        // load callback, so two calls made before that callback both start a load.
        if (m_nBG_Res_ID == nResID)
        {
            return;
        }

        // Loading is asynchronous: everything that changes the scene happens in the callback once
        // DownloadManager delivers the prefab.
        DownloadManager.GetInit().LoadGameObject(string.Format("prefab-clothing-bg-{0}", nResID), delegate(GameObject prefab)
        { 
            
            // The old background is destroyed only when the new prefab has arrived, so the old one
            // stays visible during the download.
            if (null != m_BG_Obj)
            {
                Destroy(m_BG_Obj);
                m_BG_Obj = null;
            }
            m_BG_Obj = GameObject.Instantiate(prefab) as GameObject;
            // Parented to this component's GameObject rather than m_PosObj, so the background does
            // not follow the character's position animations.
            m_BG_Obj.transform.parent = this.gameObject.transform;
            // Unloads the previous background's prefab by name. This must come before the next
            // line, because the name is built from the ID that is about to be replaced.
            DownloadManager.GetInit().UnLoadObj(string.Format("prefab-clothing-bg-{0}", m_nBG_Res_ID));
            m_nBG_Res_ID = nResID;
            // Any SmallLoading indicator is closed only after the new background is in place.
            SmallLoading.GetInit().Close(E_CloseType.All);
        });
    }

    /////////////////////////////////////////////////////////////////////////////
    // 销毁指定部位的衣服
    void DebusClothing(int nID)
    {
        // Uses the same thousands rule as LoadClothingRes; for example, ID 5012 and ID 5000 remove
        // the same slot.
        AttireTle.EAvtPart enEavtPart = (AttireTle.EAvtPart)(nID / 1000);

        // The slot is recorded as empty (0) before its sprites are destroyed.
        if (m_bWriteAvtData)
        {
            GameData.ModifyAvtInfo(enEavtPart, 0);
        }
        
        // Each part maps to exactly one Debus_ method, which destroys both its front and back
        // layers where the part has two.
        switch( enEavtPart)
        {
        case AttireTle.EAvtPart.OVERCOAT:
            Debus_Coat();
            break;
	    case AttireTle.EAvtPart.CLOTH:
            Debus_UpDress();
			break;
		case AttireTle.EAvtPart.PANTS:
            Debus_DownDress();
			break;
		case AttireTle.EAvtPart.DRESS:
            Debus_OnePieceDress();
			break;
		case AttireTle.EAvtPart.HAIRFRONT:
            Debus_Hair();
			break;
		case AttireTle.EAvtPart.SOCKS:
            Debus_Stocking();
			break;
		case AttireTle.EAvtPart.SHOOES:
            Debus_Shoes();
			break;
		case AttireTle.EAvtPart.HEADDRESS:
            Debus_Deck_Head();
			break;
		case AttireTle.EAvtPart.EARRINGS:
            Debus_Deck_Ear();
			break;
		case AttireTle.EAvtPart.NECKLACE:
            Debus_Deck_Neck();
			break;
		case AttireTle.EAvtPart.BRACELET:
            Debus_Deck_Hand();
			break;
		case AttireTle.EAvtPart.WAISTDEC:
            Debus_Deck_Middle();
			break;
		case AttireTle.EAvtPart.ANKLET:
            Debus_Deck_Leg();
			break;
		case AttireTle.EAvtPart.SPECIAL:
            Debus_Deck_Other();
			break;
		case AttireTle.EAvtPart.BAG:
            Debus_Deck_Bag();
			break;

        default:
            break;
        }
        // After a removal, the defaults are re-checked. Taking off the last covering item, such as
        // the only coat with no dress, top or bottom worn, brings the default dress back.
        InitAttire_Detect();
    }

	// 清理掉所有部件后
	// 再加载特定部件
    void ChangeClothing(int nID)
    {
        // Every asset bundle is cleared before the single item is requested. The false argument is
        // passed through to ClothingResManager as given.
        ClothingResManager.GetInit().ClearAllAssetBundle(false);
        
        // The new item is requested through the same message path that SetAttire uses.
        SendMessage("LoadClothingRes", nID, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Runs at the end of SetClothingResource, after the new layers exist, so the tint lands on the
    /// freshly created sprites.
    /// </summary>
    void SetAttireColor(int nID)
    {
        // 染色
        if (!m_bChangeColor)
            return;

        // Tinting applies only to items found in AttrireDepotHelper whose nActiveFlag is not 1;
        // anything else keeps the prefab's own color.
        AttireInst inst = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(nID);
        if (inst == null)
            return;
        if (inst.nActiveFlag == 1)
            return;
        // Same thousands rule as elsewhere. Both layers of a part get the same m_Color, and null
        // layers are skipped because many items have no back layer.
        AttireTle.EAvtPart enEavtPart = (AttireTle.EAvtPart)(nID / 1000);
        switch (enEavtPart)
        {
            case AttireTle.EAvtPart.OVERCOAT:

                if (null != m_Coat_Front_Obj)
                {
                    m_Coat_Front_Obj.GetComponent<UITexture>().color = m_Color;
                }
                if (null != m_Coat_Back_Obj)
                {
                    m_Coat_Back_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;

            case AttireTle.EAvtPart.CLOTH:

                if (null != m_UpDress_Obj)
                {
                    m_UpDress_Obj.GetComponent<UITexture>().color = m_Color;
                }
                if (null != m_UpDress_Back_Obj)
                {
                    m_UpDress_Back_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;

            case AttireTle.EAvtPart.PANTS:

                if (null != m_DownDress_Obj)
                {
                    m_DownDress_Obj.GetComponent<UITexture>().color = m_Color;
                }
                if (null != m_DownDress_Back_Obj)
                {
                    m_DownDress_Back_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;

            case AttireTle.EAvtPart.DRESS:

                if (null != m_OnePieceDress_Obj)
                {
                    m_OnePieceDress_Obj.GetComponent<UITexture>().color = m_Color;
                }
                if (null != m_OnePieceDress_Back_Obj)
                {
                    m_OnePieceDress_Back_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;

            case AttireTle.EAvtPart.HAIRFRONT:

                if (null != m_Hair_Front_Obj)
                {
                    m_Hair_Front_Obj.GetComponent<UITexture>().color = m_Color;
                }
                if (null != m_Hair_Back_Obj)
                {
                    m_Hair_Back_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;

            case AttireTle.EAvtPart.SOCKS:

                if (null != m_Stocking_Obj)
                {
                    m_Stocking_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;

            case AttireTle.EAvtPart.SHOOES:

                if (null != m_Shoes_Obj)
                {
                    m_Shoes_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;

            case AttireTle.EAvtPart.HEADDRESS:

                if (null != m_Deck_Head_Obj)
                {
                    m_Deck_Head_Obj.GetComponent<UITexture>().color = m_Color;
                }
                if (null != m_Deck_Head_Back_Obj)
                {
                    m_Deck_Head_Back_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;

            case AttireTle.EAvtPart.EARRINGS:

                if (null != m_Deck_Ear_Obj)
                {
                    m_Deck_Ear_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;

            case AttireTle.EAvtPart.NECKLACE:

                if (null != m_Deck_Neck_Obj)
                {
                    m_Deck_Neck_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;

            case AttireTle.EAvtPart.BRACELET:

                if (null != m_Deck_Hand_Obj)
                {
                    m_Deck_Hand_Obj.GetComponent<UITexture>().color = m_Color;
                }
                if (null != m_Deck_Hand_Back_Obj)
                {
                    m_Deck_Hand_Back_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;

            case AttireTle.EAvtPart.WAISTDEC:

                if (null != m_Deck_Middle_Obj)
                {
                    m_Deck_Middle_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;

            case AttireTle.EAvtPart.ANKLET:

                if (null != m_Deck_Leg_Obj)
                {
                    m_Deck_Leg_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;

            case AttireTle.EAvtPart.SPECIAL:

                if (null != m_Deck_Other_Obj)
                {
                    m_Deck_Other_Obj.GetComponent<UITexture>().color = m_Color;
                }
                if (null != m_Deck_Other_Back_Obj)
                {
                    m_Deck_Other_Back_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;

            case AttireTle.EAvtPart.BAG:

                if (null != m_Deck_Bag_Obj)
                {
                    m_Deck_Bag_Obj.GetComponent<UITexture>().color = m_Color;
                }

                break;
            default:
                break;
        }
        
    }

	// 设置 resid 对应的部件
    void SetClothingResource(ClothingResInfo info)
    {
		// part id
        int nID = info.nID;
        
        // 某些部件新装备上之前为0
        if (nID == 0)
        {
            // ID 0 marks an empty slot; nothing is recorded or drawn for it.
            return;
        }

        // The part decides which Change_ pair receives prefab_0 and prefab_1. By convention across
        // these cases, prefab_0 is the front or only layer and prefab_1 is the back layer.
        AttireTle.EAvtPart enEavtPart = (AttireTle.EAvtPart)(nID / 1000);
        
        Object _prefab_0 = info.prefab_0;
        Object _prefab_1 = info.prefab_1;
        
        ClothingOffset _offset_0 = info.offset_0;
        ClothingOffset _offset_1 = info.offset_1;

        // The whole ID is recorded for its part before the sprites change; the cases below also
        // clear the slots that cannot be worn with it.
        if (m_bWriteAvtData)
        {
            GameData.ModifyAvtInfo(enEavtPart, nID);
        }

        // 分主部件
        switch( enEavtPart)
        {
            case AttireTle.EAvtPart.OVERCOAT:
                
                
                // The front call runs first because it also destroys any old back layer. If the
                // new coat has no back prefab, the back call returns early and no stale back layer
                // is left.
                Change_Coat_Front(_prefab_0, _offset_0);
                Change_Coat_Back(_prefab_1, _offset_1);

                // Turning the star off and on re-runs its OnEnable handlers, so its effect
                // restarts each time a coat is equipped, even if the star was already active.
                if (ScoreStarOVERCOAT)
                {
                    ScoreStarOVERCOAT.SetActive(false);
                    ScoreStarOVERCOAT.SetActive(true);
                }


                break;

			case AttireTle.EAvtPart.CLOTH:

                Change_UpDress(_prefab_0, _offset_0);
                Change_UpDress_Back(_prefab_1, _offset_1);

				// Mirrors the sprite rule in Change_UpDress: wearing a top removes the dress, so
				// the saved dress slot is cleared too.
				if (m_bWriteAvtData)
					{
						GameData.ModifyAvtInfo(AttireTle.EAvtPart.DRESS, 0);
					}

                if (ScoreStarCLOTH)
                {
                    ScoreStarCLOTH.SetActive(false);
                    ScoreStarCLOTH.SetActive(true);
                }

				break;

			case AttireTle.EAvtPart.PANTS:

                Change_DownDress(_prefab_0, _offset_0);
                Change_DownDress_Back(_prefab_1, _offset_1);

				if (m_bWriteAvtData)
				{
					GameData.ModifyAvtInfo(AttireTle.EAvtPart.DRESS, 0);
				}

                if (ScoreStarPANTS)
                {
                    ScoreStarPANTS.SetActive(false);
                    ScoreStarPANTS.SetActive(true);
                }

				break;

			case AttireTle.EAvtPart.DRESS:

                Change_OnePieceDress(_prefab_0, _offset_0);
                Change_OnePieceDress_Back(_prefab_1, _offset_1);

                // A dress replaces both the top and the bottom, in the saved data as well as in
                // the sprites removed by Change_OnePieceDress.
                if (m_bWriteAvtData)
					{
						GameData.ModifyAvtInfo(AttireTle.EAvtPart.CLOTH, 0);
						GameData.ModifyAvtInfo(AttireTle.EAvtPart.PANTS, 0);
					}


                if (ScoreStarDRESS)
                {
                    ScoreStarDRESS.SetActive(false);
                    ScoreStarDRESS.SetActive(true);
                }

				break;

			case AttireTle.EAvtPart.HAIRFRONT:

                Change_Hair_Front(_prefab_0, _offset_0);
                Change_Hair_Back(_prefab_1, _offset_1);

                if (ScoreStarHAIR)
                {
                    ScoreStarHAIR.SetActive(false);
                    ScoreStarHAIR.SetActive(true);
                }

				break;

			case AttireTle.EAvtPart.SOCKS:

                // Socks and shoes have only one layer; prefab_1 and offset_1 are ignored for them.
                Change_Stocking(_prefab_0, _offset_0);

                if (ScoreStarSOCKS1)
                {
                    ScoreStarSOCKS1.SetActive(false);
                    ScoreStarSOCKS1.SetActive(true);
                }
                if (ScoreStarSOCKS2)
                {
                    ScoreStarSOCKS2.SetActive(false);
                    ScoreStarSOCKS2.SetActive(true);
                }

				break;

			case AttireTle.EAvtPart.SHOOES:

                Change_Shoes(_prefab_0, _offset_0);

                if (ScoreStarSHOOES1)
                {
                    ScoreStarSHOOES1.SetActive(false);
                    ScoreStarSHOOES1.SetActive(true);
                }
                if (ScoreStarSHOOES2)
                {
                    ScoreStarSHOOES2.SetActive(false);
                    ScoreStarSHOOES2.SetActive(true);
                }

				break;

			case AttireTle.EAvtPart.HEADDRESS:

                // Decorations that have two layers follow the coat pattern, front first and then
                // back, but restart no score star.
                Change_Deck_Head(_prefab_0, _offset_0);
                Change_Deck_Head_Back(_prefab_1, _offset_1);

				break;

			case AttireTle.EAvtPart.EARRINGS:

                Change_Deck_Ear(_prefab_0, _offset_0);

				break;

			case AttireTle.EAvtPart.NECKLACE:

                Change_Deck_Neck(_prefab_0, _offset_0);

				break;

			case AttireTle.EAvtPart.BRACELET:

                Change_Deck_Hand(_prefab_0, _offset_0);
                Change_Deck_Hand_Back(_prefab_1, _offset_1);

				break;

			case AttireTle.EAvtPart.WAISTDEC:

                Change_Deck_Middle(_prefab_0, _offset_0);

				break;

			case AttireTle.EAvtPart.ANKLET:

                Change_Deck_Leg(_prefab_0, _offset_0);

				break;

			case AttireTle.EAvtPart.SPECIAL:

                Change_Deck_Other(_prefab_0, _offset_0);
                Change_Deck_Other_Back(_prefab_1, _offset_1);

				break;

			case AttireTle.EAvtPart.BAG:

                Change_Deck_Bag(_prefab_0, _offset_0);

                if (ScoreStarBAG)
                {
                    ScoreStarBAG.SetActive(false);
                    ScoreStarBAG.SetActive(true);
                }

				break;

			default:
			    break;
        }

        // Tinting runs for every part, including ones that fall through to default, and
        // SetAttireColor itself decides whether to tint.
        SetAttireColor(nID);
    }

    /// <summary>
    /// A null prefab leaves the current coat untouched. Otherwise both old layers are destroyed
    /// before the new front is made, and the following Change_Coat_Back call adds the new back
    /// layer if there is one.
    /// </summary>
    void Change_Coat_Front(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        // A coat covers the default dress, so the default is hidden even when no dress, top or
        // bottom is worn.
        m_Init_Dress_Obj.SetActive(false);

        if (null != m_Coat_Front_Obj)
        {
            Destroy(m_Coat_Front_Obj);
            m_Coat_Front_Obj = null;
        }
        if (null != m_Coat_Back_Obj)
        {
            Destroy(m_Coat_Back_Obj);
            m_Coat_Back_Obj = null;
        }

        // Same placement as every sprite: offset times the shared factor and m_ftScale, plus
        // m_PosObj's current world position.
        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Coat_Front_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Coat_Front_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Coat_Front_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Coat_Front_Obj.transform.localScale *= m_ftScale;
        // Parenting last keeps the world position and scale set above, and makes the coat follow
        // m_PosObj's animations.
        m_Coat_Front_Obj.transform.parent = m_PosObj.transform;
    }
    /// <summary>
    /// Back layers replace only their own object, so they are called after the matching front
    /// method has already cleared the old pair.
    /// </summary>
    void Change_Coat_Back(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Coat_Back_Obj)
        {
            Destroy(m_Coat_Back_Obj);
            m_Coat_Back_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Coat_Back_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Coat_Back_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Coat_Back_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Coat_Back_Obj.transform.localScale *= m_ftScale;
        m_Coat_Back_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Equipping front hair hides both default hair halves and clears any previous front and back
    /// hair, so a new style without a back layer shows no back hair.
    /// </summary>
    void Change_Hair_Front(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        m_Init_Hair_Front.SetActive(false);
        m_Init_Hair_Back.SetActive(false);

        if (null != m_Hair_Front_Obj)
        {
            Destroy(m_Hair_Front_Obj);
            m_Hair_Front_Obj = null;
        }
        if (null != m_Hair_Back_Obj)
        {
            Destroy(m_Hair_Back_Obj);
            m_Hair_Back_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Hair_Front_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Hair_Front_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Hair_Front_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Hair_Front_Obj.transform.localScale *= m_ftScale;
        m_Hair_Front_Obj.transform.parent = m_PosObj.transform;
    }
    /// <summary>
    /// Creates only the back hair layer; the default hair was already hidden by Change_Hair_Front.
    /// </summary>
    void Change_Hair_Back(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Hair_Back_Obj)
        {
            Destroy(m_Hair_Back_Obj);
            m_Hair_Back_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Hair_Back_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Hair_Back_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Hair_Back_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Hair_Back_Obj.transform.localScale *= m_ftScale;
        m_Hair_Back_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// A one-piece dress excludes the top and bottom, so all six top, bottom and dress layers are
    /// destroyed before the new dress is created.
    /// </summary>
    void Change_OnePieceDress(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        m_Init_Dress_Obj.SetActive(false);

        // This must run before the dress is created; otherwise an earlier top or bottom would stay
        // drawn with the dress, out of step with the saved data.
        if (null != m_UpDress_Obj)
        {
            Destroy(m_UpDress_Obj);
            m_UpDress_Obj = null;
        }
        if (null != m_UpDress_Back_Obj)
        {
            Destroy(m_UpDress_Back_Obj);
            m_UpDress_Back_Obj = null;
        }
        if (null != m_DownDress_Obj)
        {
            Destroy(m_DownDress_Obj);
            m_DownDress_Obj = null;
        }
        if (null != m_DownDress_Back_Obj)
        {
            Destroy(m_DownDress_Back_Obj);
            m_DownDress_Back_Obj = null;
        }
        if (null != m_OnePieceDress_Obj)
        {
            Destroy(m_OnePieceDress_Obj);
            m_OnePieceDress_Obj = null;
        }
        if (null != m_OnePieceDress_Back_Obj)
        {
            Destroy(m_OnePieceDress_Back_Obj);
            m_OnePieceDress_Back_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_OnePieceDress_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_OnePieceDress_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_OnePieceDress_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_OnePieceDress_Obj.transform.localScale *= m_ftScale;
        m_OnePieceDress_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Adds only the dress's back layer, which the front call above already cleared.
    /// </summary>
    void Change_OnePieceDress_Back(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_OnePieceDress_Back_Obj)
        {
            Destroy(m_OnePieceDress_Back_Obj);
            m_OnePieceDress_Back_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_OnePieceDress_Back_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_OnePieceDress_Back_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_OnePieceDress_Back_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_OnePieceDress_Back_Obj.transform.localScale *= m_ftScale;
        m_OnePieceDress_Back_Obj.transform.parent = m_PosObj.transform;
    }
    /// <summary>
    /// A top excludes a one-piece dress but not a bottom. The dress layers and the old top are
    /// destroyed while any bottom stays.
    /// </summary>
    void Change_UpDress(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        m_Init_Dress_Obj.SetActive(false);

        if (null != m_OnePieceDress_Obj)
        {
            Destroy(m_OnePieceDress_Obj);
            m_OnePieceDress_Obj = null;
        }
        if (null != m_OnePieceDress_Back_Obj)
        {
            Destroy(m_OnePieceDress_Back_Obj);
            m_OnePieceDress_Back_Obj = null;
        }
        if (null != m_UpDress_Obj)
        {
            Destroy(m_UpDress_Obj);
            m_UpDress_Obj = null;
        }
        if (null != m_UpDress_Back_Obj)
        {
            Destroy(m_UpDress_Back_Obj);
            m_UpDress_Back_Obj = null;
        }
        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_UpDress_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_UpDress_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_UpDress_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_UpDress_Obj.transform.localScale *= m_ftScale;
        m_UpDress_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Back layer of a top; replaces only m_UpDress_Back_Obj.
    /// </summary>
    void Change_UpDress_Back(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_UpDress_Back_Obj)
        {
            Destroy(m_UpDress_Back_Obj);
            m_UpDress_Back_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_UpDress_Back_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_UpDress_Back_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_UpDress_Back_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_UpDress_Back_Obj.transform.localScale *= m_ftScale;
        m_UpDress_Back_Obj.transform.parent = m_PosObj.transform;
    }
    /// <summary>
    /// A bottom removes any one-piece dress and the old bottom, but leaves the top and the coat
    /// alone.
    /// </summary>
    void Change_DownDress(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }
        
        m_Init_Dress_Obj.SetActive(false);

        if (null != m_OnePieceDress_Obj)
        {
            Destroy(m_OnePieceDress_Obj);
            m_OnePieceDress_Obj = null;
        }
        if (null != m_OnePieceDress_Back_Obj)
        {
            Destroy(m_OnePieceDress_Back_Obj);
            m_OnePieceDress_Back_Obj = null;
        }
        if (null != m_DownDress_Obj)
        {
            Destroy(m_DownDress_Obj);
            m_DownDress_Obj = null;
        }
        if (null != m_DownDress_Back_Obj)
        {
            Destroy(m_DownDress_Back_Obj);
            m_DownDress_Back_Obj = null;
        }
        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_DownDress_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_DownDress_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_DownDress_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_DownDress_Obj.transform.localScale *= m_ftScale;
        m_DownDress_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Back layer of a bottom; replaces only m_DownDress_Back_Obj.
    /// </summary>
    void Change_DownDress_Back(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_DownDress_Back_Obj)
        {
            Destroy(m_DownDress_Back_Obj);
            m_DownDress_Back_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_DownDress_Back_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_DownDress_Back_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_DownDress_Back_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_DownDress_Back_Obj.transform.localScale *= m_ftScale;
        m_DownDress_Back_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Single-layer part: the old stocking sprite is replaced and no other slot or default is
    /// affected.
    /// </summary>
    void Change_Stocking(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Stocking_Obj)
        {
            Destroy(m_Stocking_Obj);
            m_Stocking_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Stocking_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Stocking_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Stocking_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Stocking_Obj.transform.localScale *= m_ftScale;
        m_Stocking_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Single-layer part; shoes neither touch other slots nor bring back any default sprite.
    /// </summary>
    void Change_Shoes(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Shoes_Obj)
        {
            Destroy(m_Shoes_Obj);
            m_Shoes_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Shoes_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Shoes_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Shoes_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Shoes_Obj.transform.localScale *= m_ftScale;
        m_Shoes_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Head decoration clears both old layers first, so a new item without a back layer leaves no
    /// stale one behind.
    /// </summary>
    void Change_Deck_Head(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Deck_Head_Obj)
        {
            Destroy(m_Deck_Head_Obj);
            m_Deck_Head_Obj = null;
        }
        if (null != m_Deck_Head_Back_Obj)
        {
            Destroy(m_Deck_Head_Back_Obj);
            m_Deck_Head_Back_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Deck_Head_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Deck_Head_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Deck_Head_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Deck_Head_Obj.transform.localScale *= m_ftScale;
        m_Deck_Head_Obj.transform.parent = m_PosObj.transform;
    }
    /// <summary>
    /// Back layer of the head decoration; replaces only its own object.
    /// </summary>
    void Change_Deck_Head_Back(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Deck_Head_Back_Obj)
        {
            Destroy(m_Deck_Head_Back_Obj);
            m_Deck_Head_Back_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Deck_Head_Back_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Deck_Head_Back_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Deck_Head_Back_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Deck_Head_Back_Obj.transform.localScale *= m_ftScale;
        m_Deck_Head_Back_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Single-layer earring slot; a null prefab keeps the current earrings.
    /// </summary>
    void Change_Deck_Ear(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Deck_Ear_Obj)
        {
            Destroy(m_Deck_Ear_Obj);
            m_Deck_Ear_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Deck_Ear_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Deck_Ear_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Deck_Ear_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Deck_Ear_Obj.transform.localScale *= m_ftScale;
        m_Deck_Ear_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Single-layer necklace slot, replaced in place.
    /// </summary>
    void Change_Deck_Neck(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Deck_Neck_Obj)
        {
            Destroy(m_Deck_Neck_Obj);
            m_Deck_Neck_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Deck_Neck_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Deck_Neck_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Deck_Neck_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Deck_Neck_Obj.transform.localScale *= m_ftScale;
        m_Deck_Neck_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Bracelet clears both old layers first, following the two-layer pattern used by coats.
    /// </summary>
    void Change_Deck_Hand(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Deck_Hand_Obj)
        {
            Destroy(m_Deck_Hand_Obj);
            m_Deck_Hand_Obj = null;
        }
        if (null != m_Deck_Hand_Back_Obj)
        {
            Destroy(m_Deck_Hand_Back_Obj);
            m_Deck_Hand_Back_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Deck_Hand_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Deck_Hand_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Deck_Hand_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Deck_Hand_Obj.transform.localScale *= m_ftScale;
        m_Deck_Hand_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Back layer of the bracelet; replaces only m_Deck_Hand_Back_Obj.
    /// </summary>
    void Change_Deck_Hand_Back(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Deck_Hand_Back_Obj)
        {
            Destroy(m_Deck_Hand_Back_Obj);
            m_Deck_Hand_Back_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Deck_Hand_Back_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Deck_Hand_Back_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Deck_Hand_Back_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Deck_Hand_Back_Obj.transform.localScale *= m_ftScale;
        m_Deck_Hand_Back_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Single-layer waist decoration, replaced in place.
    /// </summary>
    void Change_Deck_Middle(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Deck_Middle_Obj)
        {
            Destroy(m_Deck_Middle_Obj);
            m_Deck_Middle_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Deck_Middle_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Deck_Middle_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Deck_Middle_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Deck_Middle_Obj.transform.localScale *= m_ftScale;
        m_Deck_Middle_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Single-layer anklet, replaced in place.
    /// </summary>
    void Change_Deck_Leg(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Deck_Leg_Obj)
        {
            Destroy(m_Deck_Leg_Obj);
            m_Deck_Leg_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Deck_Leg_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Deck_Leg_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Deck_Leg_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Deck_Leg_Obj.transform.localScale *= m_ftScale;
        m_Deck_Leg_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Special decoration clears both old layers before creating its front, so a missing back
    /// prefab leaves no stale back layer.
    /// </summary>
    void Change_Deck_Other(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Deck_Other_Obj)
        {
            Destroy(m_Deck_Other_Obj);
            m_Deck_Other_Obj = null;
        }
        if (null != m_Deck_Other_Back_Obj)
        {
            Destroy(m_Deck_Other_Back_Obj);
            m_Deck_Other_Back_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Deck_Other_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Deck_Other_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Deck_Other_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Deck_Other_Obj.transform.localScale *= m_ftScale;
        m_Deck_Other_Obj.transform.parent = m_PosObj.transform;
    }
    /// <summary>
    /// Back layer of the special decoration; replaces only its own object.
    /// </summary>
    void Change_Deck_Other_Back(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Deck_Other_Back_Obj)
        {
            Destroy(m_Deck_Other_Back_Obj);
            m_Deck_Other_Back_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Deck_Other_Back_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Deck_Other_Back_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Deck_Other_Back_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Deck_Other_Back_Obj.transform.localScale *= m_ftScale;
        m_Deck_Other_Back_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Single-layer bag slot, replaced in place.
    /// </summary>
    void Change_Deck_Bag(Object prefab, ClothingOffset offset)
    {
        if (null == prefab)
        {
            return;
        }

        if (null != m_Deck_Bag_Obj)
        {
            Destroy(m_Deck_Bag_Obj);
            m_Deck_Bag_Obj = null;
        }

        Vector3 pos = new Vector3(offset.nLeft, -offset.nTop, 0.0f);
        pos *= 0.00104166667f;
        pos *= m_ftScale;
        pos += m_PosObj.transform.position;

        m_Deck_Bag_Obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        m_Deck_Bag_Obj.GetComponent<UITexture>().width = offset.nWidth;
        m_Deck_Bag_Obj.GetComponent<UITexture>().height = offset.nHeight;
        m_Deck_Bag_Obj.transform.localScale *= m_ftScale;
        m_Deck_Bag_Obj.transform.parent = m_PosObj.transform;
    }

    /// <summary>
    /// Destroys only the sprites and is safe to repeat on an empty slot. Restoring defaults and
    /// updating saved data are left to callers such as DebusClothing.
    /// </summary>
    void Debus_Coat()
    {
        if (null != m_Coat_Front_Obj)
        {
            Destroy(m_Coat_Front_Obj);
            m_Coat_Front_Obj = null;
        }
        if (null != m_Coat_Back_Obj)
        {
            Destroy(m_Coat_Back_Obj);
            m_Coat_Back_Obj = null;
        }
    }
    /// <summary>
    /// Removes both hair layers but does not show the default hair; DebusClothing does that
    /// afterwards through InitAttire_Detect.
    /// </summary>
    void Debus_Hair()
    {
        if (null != m_Hair_Front_Obj)
        {
            Destroy(m_Hair_Front_Obj);
            m_Hair_Front_Obj = null;
        }
        if (null != m_Hair_Back_Obj)
        {
            Destroy(m_Hair_Back_Obj);
            m_Hair_Back_Obj = null;
        }
    }
    /// <summary>
    /// Clears both dress layers so that InitAttire_Detect sees the dress slot as empty.
    /// </summary>
    void Debus_OnePieceDress()
    {
        if (null != m_OnePieceDress_Obj)
        {
            Destroy(m_OnePieceDress_Obj);
            m_OnePieceDress_Obj = null;
        }
        if (null != m_OnePieceDress_Back_Obj)
        {
            Destroy(m_OnePieceDress_Back_Obj);
            m_OnePieceDress_Back_Obj = null;
        }
    }
    /// <summary>
    /// Clears both top layers; any bottom and coat are kept.
    /// </summary>
    void Debus_UpDress()
    {
        if (null != m_UpDress_Obj)
        {
            Destroy(m_UpDress_Obj);
            m_UpDress_Obj = null;
        }
        if (null != m_UpDress_Back_Obj)
        {
            Destroy(m_UpDress_Back_Obj);
            m_UpDress_Back_Obj = null;
        }
    }
    /// <summary>
    /// Clears both bottom layers; any top and coat are kept.
    /// </summary>
    void Debus_DownDress()
    {
        if (null != m_DownDress_Obj)
        {
            Destroy(m_DownDress_Obj);
            m_DownDress_Obj = null;
        }
        if (null != m_DownDress_Back_Obj)
        {
            Destroy(m_DownDress_Back_Obj);
            m_DownDress_Back_Obj = null;
        }   }
    /// <summary>
    /// Single stocking layer; a repeated call finds null and does nothing.
    /// </summary>
    void Debus_Stocking()
    {    
        if (null != m_Stocking_Obj)
        {
            Destroy(m_Stocking_Obj);
            m_Stocking_Obj = null;
        }   }
    /// <summary>
    /// Single shoe layer, removed only if present.
    /// </summary>
    void Debus_Shoes()
    {    
        if (null != m_Shoes_Obj)
        {
            Destroy(m_Shoes_Obj);
            m_Shoes_Obj = null;
        }   }

    /// <summary>
    /// Removes both head decoration layers.
    /// </summary>
    void Debus_Deck_Head()
    {
        if (null != m_Deck_Head_Obj)
        {
            Destroy(m_Deck_Head_Obj);
            m_Deck_Head_Obj = null;
        }
        if (null != m_Deck_Head_Back_Obj)
        {
            Destroy(m_Deck_Head_Back_Obj);
            m_Deck_Head_Back_Obj = null;
        }   }
    /// <summary>
    /// Single earring layer.
    /// </summary>
    void Debus_Deck_Ear()
    {    
        if (null != m_Deck_Ear_Obj)
        {
            Destroy(m_Deck_Ear_Obj);
            m_Deck_Ear_Obj = null;
        }   }
    /// <summary>
    /// Single necklace layer.
    /// </summary>
    void Debus_Deck_Neck()
    {    
        if (null != m_Deck_Neck_Obj)
        {
            Destroy(m_Deck_Neck_Obj);
            m_Deck_Neck_Obj = null;
        }   }
    /// <summary>
    /// Removes both bracelet layers.
    /// </summary>
    void Debus_Deck_Hand()
    {
        if (null != m_Deck_Hand_Obj)
        {
            Destroy(m_Deck_Hand_Obj);
            m_Deck_Hand_Obj = null;
        }
        if (null != m_Deck_Hand_Back_Obj)
        {
            Destroy(m_Deck_Hand_Back_Obj);
            m_Deck_Hand_Back_Obj = null;
        }   }
    /// <summary>
    /// Single waist decoration layer.
    /// </summary>
    void Debus_Deck_Middle()
    {    
        if (null != m_Deck_Middle_Obj)
        {
            Destroy(m_Deck_Middle_Obj);
            m_Deck_Middle_Obj = null;
        }   }
    /// <summary>
    /// Single anklet layer.
    /// </summary>
    void Debus_Deck_Leg()
    {    
        if (null != m_Deck_Leg_Obj)
        {
            Destroy(m_Deck_Leg_Obj);
            m_Deck_Leg_Obj = null;
        }   }
    /// <summary>
    /// Removes both special decoration layers.
    /// </summary>
    void Debus_Deck_Other()
    {
        if (null != m_Deck_Other_Obj)
        {
            Destroy(m_Deck_Other_Obj);
            m_Deck_Other_Obj = null;
        }
        if (null != m_Deck_Other_Back_Obj)
        {
            Destroy(m_Deck_Other_Back_Obj);
            m_Deck_Other_Back_Obj = null;
        }   }
    /// <summary>
    /// Single bag layer; the last slot that DeleteAttire clears.
    /// </summary>
    void Debus_Deck_Bag()
    {    
        if (null != m_Deck_Bag_Obj)
        {
            Destroy(m_Deck_Bag_Obj);
            m_Deck_Bag_Obj = null;
        }   }
}
