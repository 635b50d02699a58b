/*
 * Holds the game's shared client state and helpers: the current outfit, actor display names,
 * clothing sprite offsets, outfit serialization and scoring, reward and server-notice popups, and
 * map progression. One GameData component lives on an object tagged GameData; Awake stores it as
 * the singleton, and Start fills the actor-name table and asks DownloadManager for the offset
 * file, which fills the offset table in a callback. Most helpers are static and work on static
 * fields such as m_Avt, so their data lasts across scenes. Dispose_MissionData reads
 * PlayerMissionHelper and MapHelper data and writes map flags and PlayerHelper.nMaxActivePoint, so
 * those tables must be loaded before it runs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class GameData : MonoBehaviour {
	/// <summary>
	/// Last value passed to OnApplicationPause; true means the app has just gone to the background.
	/// </summary>
	private bool isPause;
    static public int m_nCurPoint = 0;
    static public string m_strAttireBeautyTheme = string.Empty;	
    private TextAsset m_Offset_File;
    /// <summary>
    /// Sprite offsets keyed by the first field of each offset-file line; stays empty until the
    /// LoadTextAsset callback in InitAtlas runs Parse_Offset_Data.
    /// </summary>
    private Dictionary<string, ClothingOffset> m_Offset_Data = new Dictionary<string, ClothingOffset>();
    /// <summary>
    /// Set by Dispose_MissionData to the ID of a map it has just opened; the code here never resets
    /// it.
    /// </summary>
    static public int m_nNewUnlockMapID = 0;

    static public List<LadiesTidings> m_MessageCenter = new List<LadiesTidings>();
    static public int m_nMessageMax = 0;
    static public List<LaidesPrize> m_PrizeCenter = new List<LaidesPrize>();
    static public int m_nPrizeMax = 0;
    /// <summary>
    /// The outfit being worn now, one item ID per part. GetAvtInfo, ModifyAvtInfo and IsUsed all
    /// read or write this one shared object.
    /// </summary>
    static public AvtData m_Avt = new AvtData();
    /// <summary>
    /// Maps an actor, NPC or item ID to its display name. It is static but is filled only by
    /// InitActorName in Start, so lookups made before that return an empty string.
    /// </summary>
    static private Dictionary<int, string> m_ActorName = new Dictionary<int, string>();

    static private GameData pInit = null;

    /// <summary>
    /// Lazy singleton access: before Awake has run, it looks up the object tagged GameData, so such
    /// an object must exist in the scene.
    /// </summary>
    static public GameData GetInit()
    {
        if (pInit == null)
        {
            // FindWithTag returns null when no object has the tag, and this line would then throw,
            // so the tag is required.
            pInit = GameObject.FindWithTag("GameData").GetComponent<GameData>();
        }
        return pInit;
    }

    private void Awake()
    {
        // Set before the update check so that GetInit works even when a scene change follows
        // straight away.
        pInit = this;
        if (!CommonData.bIsUpdate)//需要資源更新
        {
            // Loads the scene at build index 1. This object's Start still runs unless the scene
            // change destroys it first.
            Application.LoadLevel(1);	//進入讀取場景
        }
    }

    /// <summary>
    /// Starts loading the offset table. The table fills only when the callback runs, so until then
    /// GetClothingOffset returns empty offsets.
    /// </summary>
    private void InitAtlas()
    {
        DownloadManager.GetInit().LoadTextAsset("OffsetFile", (TextAsset ta) =>
        {
            m_Offset_File = ta;
            // Must run inside the callback: m_Offset_File is null until the asset arrives.
            Parse_Offset_Data();
        });
    }
	
	// Use this for initialization
	void Start () {
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen from dimming while the
		// game is open.
		Screen.sleepTimeout = -1;
        // Names are filled before any window opens, so dialogue shown from the start window can
        // resolve speaker names.
        InitActorName();
        InitAtlas();
        // Opens the start window first, and only then sends it Reset, because SendMessage reaches
        // only active objects.
        Base.GetInit().GetWindow("Panel-StartWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-StartWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        // DontRequireReceiver lets this call do nothing quietly if no script on the main camera
        // handles BGM_Play.
        Camera.main.SendMessage("BGM_Play",1, SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    /// <summary>
    /// Fills one shared table for three ID families: actor enum values, NPC enum values, and item
    /// IDs 100 to 110. They share one key space, so an enum value equal to another key would
    /// overwrite it, and the later assignment wins.
    /// </summary>
    private void InitActorName()
    {
        m_ActorName[(int)Const.EActor.MINA] = "米娜";
        m_ActorName[(int)Const.EActor.COCO] = "贝露";
        m_ActorName[(int)Const.EActor.ELIN] = "依依";
        m_ActorName[(int)Const.EActor.CINDERELLA] = "灰姑娘";
        m_ActorName[(int)Const.EActor.SNOW_WHITE] = "小蕊";
        m_ActorName[(int)Const.EActor.QUEEN] = "王后";
        m_ActorName[(int)Const.EActor.PRINCESS] = "白雪公主";
        m_ActorName[(int)Const.EActor.MAGIC_MIRROR] = "魔镜";
        m_ActorName[(int)Const.EActor.KNIGHT] = "骑士";
        m_ActorName[(int)Const.EActor.NARRATION] = "旁白";
        m_ActorName[(int)Const.EActor.ASHES] = "？？？";
        m_ActorName[(int)Const.NPCType.NPC_STUDENT] = "同学";
        m_ActorName[(int)Const.NPCType.NPC_STORE_OWNER] = "店长";
        m_ActorName[(int)Const.NPCType.NPC_LUYAN] = "陆彦";
        m_ActorName[(int)Const.NPCType.NPC_FUJUAN] = "福卷";
        m_ActorName[(int)Const.NPCType.NPC_GUARD1] = "侍卫1";
        m_ActorName[(int)Const.NPCType.NPC_GUARD2] = "侍卫2";
        m_ActorName[(int)Const.NPCType.NPC_ANYA] = "安雅";
        m_ActorName[(int)Const.NPCType.NPC_PASSER] = "路人";
        m_ActorName[(int)Const.NPCType.NPC_BEIKUI] = "北葵";
        m_ActorName[(int)Const.NPCType.NPC_MOSI] = "漠祀";
        m_ActorName[(int)Const.NPCType.NPC_DOCTOR] = "医生";
        m_ActorName[(int)Const.NPCType.NPC_QIANQIAN] = "浅浅";
        m_ActorName[(int)Const.NPCType.NPC_MEOW] = "喵喵";
        m_ActorName[(int)Const.NPCType.NPC_PRINCE] = "王子";
        m_ActorName[(int)Const.NPCType.NPC_WITCH] = "黑天鹅魔女";
        m_ActorName[(int)Const.NPCType.NPC_OTHELLO] = "白天鹅奥赛罗公主";
        m_ActorName[(int)Const.NPCType.NPC_LG] = "美人鱼";
        // An empty name gives the same result as a missing key in GetActorName; both return
        // string.Empty.
        m_ActorName[(int)Const.NPCType.NPC_MERMAID] = string.Empty;
        m_ActorName[(int)Const.EActor.PLAYER_LOSE] = string.Empty;
        m_ActorName[100] = "魔水晶碎片"; ;
        m_ActorName[101] = "水晶鞋";
        m_ActorName[102] = "王后的苹果";
        m_ActorName[103] = "水晶手链";
        m_ActorName[104] = "黑暗料理";
        m_ActorName[105] = "暗黑胡萝卜";
        m_ActorName[106] = string.Empty ;
        // IDs 106 to 110 are given empty names on purpose, so they resolve to an empty string like
        // unknown IDs do.
        m_ActorName[107] = string.Empty ;
        m_ActorName[108] = string.Empty ;
        m_ActorName[109] = string.Empty ;
        m_ActorName[110] = string.Empty ;
    }

    /// <summary>
    /// Returns the stored name, or string.Empty for an unknown ID; it never returns null for a
    /// missing key.
    /// </summary>
    static public string GetActorName(int nID)
    {
        string strName = string.Empty;
        if (m_ActorName.ContainsKey(nID))
        {
            strName = m_ActorName[nID];
        }
        return strName;
    }
        
    //解析位置偏移檔
    private void Parse_Offset_Data()
    {
        // Expects one record per line in the form name,left,top,width,height. For example,
        // "coat_01,10,20,64,128" stores left 10, top 20, width 64, height 128 under the key
        // "coat_01".
        string strOffset = m_Offset_File.text;
        // Splits on line feeds only. A trailing carriage return stays on the last field, but
        // Convert.ToInt32 allows trailing white space, so CRLF files still parse. Blank lines are
        // dropped.
        string[] data = strOffset.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < data.Length; ++i)
        {
            // RemoveEmptyEntries also drops empty fields, so ",," shifts every later value left by
            // one place. A line must keep at least five non-empty fields, or the index reads below
            // throw.
            string[] strItem = data[i].Split(new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries);
            ClothingOffset temp = new ClothingOffset();
            temp.nLeft = Convert.ToInt32(strItem[1]);
            temp.nTop = Convert.ToInt32(strItem[2]);
            temp.nWidth = Convert.ToInt32(strItem[3]);
            temp.nHeight = Convert.ToInt32(strItem[4]);
            // The indexer replaces any earlier entry, so when a name appears twice the later line
            // wins.
            m_Offset_Data[strItem[0]] = temp;
        }
    }

    // 讀衣服偏移位置
    public ClothingOffset GetClothingOffset(string strName)
    {
        ClothingOffset temp = new ClothingOffset();
        if (m_Offset_Data.ContainsKey(strName))
        {
            temp = m_Offset_Data[strName];
        }
        return temp;
    }
    /// <summary>
    /// Returns true when nID equals any of the fifteen equipped-part slots in m_Avt. Eye, mouth and
    /// tattoo IDs are not checked.
    /// </summary>
    static public bool IsUsed(int nID)
    {
        if (nID == m_Avt.nCoat_ID)
            return true;
        if (nID == m_Avt.nUpDress_ID)
            return true;
        if (nID == m_Avt.nDownDress_ID)
            return true;
        if (nID == m_Avt.nOnePieceDress_ID)
            return true;
        if (nID == m_Avt.nHair_ID)
            return true;
        if (nID == m_Avt.nStocking_ID)
            return true;
        if (nID == m_Avt.nShoes_ID)
            return true;
        if (nID == m_Avt.nDeck_Head_ID)
            return true;
        if (nID == m_Avt.nDeck_Ear_ID)
            return true;
        if (nID == m_Avt.nDeck_Neck_ID)
            return true;
        if (nID == m_Avt.nDeck_Hand_ID)
            return true;
        if (nID == m_Avt.nDeck_Middle_ID)
            return true;
        if (nID == m_Avt.nDeck_Leg_ID)
            return true;
        if (nID == m_Avt.nDeck_Other_ID)
            return true;
        if (nID == m_Avt.nDeck_Bag_ID)
            return true;
        return false;
    }

    /// <summary>
    /// Reads the slot for ePart from the shared outfit. Any part not listed in the switch returns
    /// 0.
    /// </summary>
    static public int GetAvtInfo(AttireTle.EAvtPart ePart)
    {
        switch (ePart)
        {
            case AttireTle.EAvtPart.OVERCOAT:
                return m_Avt.nCoat_ID;
            case AttireTle.EAvtPart.CLOTH:
                return m_Avt.nUpDress_ID;
            case AttireTle.EAvtPart.PANTS:
                return m_Avt.nDownDress_ID;
            case AttireTle.EAvtPart.DRESS:
                return m_Avt.nOnePieceDress_ID;
            case AttireTle.EAvtPart.HAIRFRONT:
                return m_Avt.nHair_ID;
            case AttireTle.EAvtPart.SOCKS:
                return m_Avt.nStocking_ID;
            case AttireTle.EAvtPart.SHOOES:
                return m_Avt.nShoes_ID;
            case AttireTle.EAvtPart.HEADDRESS:
                return m_Avt.nDeck_Head_ID;
            case AttireTle.EAvtPart.NECKLACE:
                return m_Avt.nDeck_Neck_ID;
            case AttireTle.EAvtPart.EARRINGS:
                return m_Avt.nDeck_Ear_ID;
            case AttireTle.EAvtPart.BRACELET:
                return m_Avt.nDeck_Hand_ID;
            case AttireTle.EAvtPart.WAISTDEC:
                return m_Avt.nDeck_Middle_ID;
            case AttireTle.EAvtPart.ANKLET:
                return m_Avt.nDeck_Leg_ID;
            case AttireTle.EAvtPart.SPECIAL:
                return m_Avt.nDeck_Other_ID;
            case AttireTle.EAvtPart.BAG:
                return m_Avt.nDeck_Bag_ID;
        }
        return 0;
    }


    /// <summary>
    /// Writes nID into the one slot for ePart. A part not listed in the switch leaves m_Avt
    /// unchanged.
    /// </summary>
    static public void ModifyAvtInfo(AttireTle.EAvtPart ePart, int nID)
    {
        switch (ePart)
        {
            case AttireTle.EAvtPart.OVERCOAT:
                m_Avt.nCoat_ID = nID;
                break;
            case AttireTle.EAvtPart.CLOTH:
                m_Avt.nUpDress_ID = nID;
                break;
            case AttireTle.EAvtPart.PANTS:
                m_Avt.nDownDress_ID = nID;
                break;
            case AttireTle.EAvtPart.DRESS:
                m_Avt.nOnePieceDress_ID = nID;
                break;
            case AttireTle.EAvtPart.HAIRFRONT:
                m_Avt.nHair_ID = nID;
                break;
            case AttireTle.EAvtPart.SOCKS:
                m_Avt.nStocking_ID = nID;
                break;
            case AttireTle.EAvtPart.SHOOES:
                m_Avt.nShoes_ID = nID;
                break;
            case AttireTle.EAvtPart.HEADDRESS:
                m_Avt.nDeck_Head_ID = nID;
                break;
            case AttireTle.EAvtPart.NECKLACE:
                m_Avt.nDeck_Neck_ID = nID;
                break;
            case AttireTle.EAvtPart.EARRINGS:
                m_Avt.nDeck_Ear_ID = nID;
                break;
            case AttireTle.EAvtPart.BRACELET:
                m_Avt.nDeck_Hand_ID = nID;
                break;
            case AttireTle.EAvtPart.WAISTDEC:
                m_Avt.nDeck_Middle_ID = nID;
                break;
            case AttireTle.EAvtPart.ANKLET:
                m_Avt.nDeck_Leg_ID = nID;
                break;
            case AttireTle.EAvtPart.SPECIAL:
                m_Avt.nDeck_Other_ID = nID;
                break;
            case AttireTle.EAvtPart.BAG:
                m_Avt.nDeck_Bag_ID = nID;
                break;
        }
    }


    //從ID<>部位的陣列轉換
    static public AvtData ConvertToAvtDataFromArray(List<int> idArray)
    {
        AvtData result = new AvtData();
        for (int i = 0; i < idArray.Count; ++i)
        {
            // Integer division takes the part. For example, 3005 / 1000 = 3, which is cast to
            // EAvtPart value 3. An ID whose quotient matches no case is skipped.
            AttireTle.EAvtPart ePart = (AttireTle.EAvtPart)(idArray[i]/1000);
            switch (ePart)
            {
                case AttireTle.EAvtPart.OVERCOAT:
                    // When two IDs fall in the same part, the later one in the list overwrites the
                    // earlier.
                    result.nCoat_ID = idArray[i];
                    break;
                case AttireTle.EAvtPart.CLOTH:
                    result.nUpDress_ID = idArray[i];
                    break;
                case AttireTle.EAvtPart.PANTS:
                    result.nDownDress_ID = idArray[i];
                    break;
                case AttireTle.EAvtPart.DRESS:
                    result.nOnePieceDress_ID = idArray[i];
                    break;
                case AttireTle.EAvtPart.HAIRFRONT:
                    result.nHair_ID = idArray[i];
                    break;
                case AttireTle.EAvtPart.SOCKS:
                    result.nStocking_ID = idArray[i];
                    break;
                case AttireTle.EAvtPart.SHOOES:
                    result.nShoes_ID = idArray[i];
                    break;
                case AttireTle.EAvtPart.HEADDRESS:
                    result.nDeck_Head_ID = idArray[i];
                    break;
                case AttireTle.EAvtPart.NECKLACE:
                    result.nDeck_Neck_ID = idArray[i];
                    break;
                case AttireTle.EAvtPart.EARRINGS:
                    result.nDeck_Ear_ID = idArray[i];
                    break;
                case AttireTle.EAvtPart.BRACELET:
                    result.nDeck_Hand_ID = idArray[i];
                    break;
                case AttireTle.EAvtPart.WAISTDEC:
                    result.nDeck_Middle_ID = idArray[i];
                    break;
                case AttireTle.EAvtPart.ANKLET:
                    result.nDeck_Leg_ID = idArray[i];
                    break;
                case AttireTle.EAvtPart.SPECIAL:
                    result.nDeck_Other_ID = idArray[i];
                    break;
                case AttireTle.EAvtPart.BAG:
                    result.nDeck_Bag_ID = idArray[i];
                    break;
            }
        }
        return result;
    }

    //AvtData轉成字符串(存進雲端)
    static public string AvtData_To_String(AvtData avtData)
    {
        string strRes = string.Empty;
        //時裝跟妝
        strRes += avtData.nHair_ID;
        strRes += ",";
        strRes += avtData.nCoat_ID;
        strRes += ",";
        strRes += avtData.nUpDress_ID;
        strRes += ",";
        strRes += avtData.nDownDress_ID;
        strRes += ",";
        strRes += avtData.nOnePieceDress_ID;
        strRes += ",";
        strRes += avtData.nStocking_ID;
        strRes += ",";
        strRes += avtData.nShoes_ID;
        strRes += ",";
        strRes += avtData.nDeck_Head_ID;
        strRes += ",";
        strRes += avtData.nDeck_Ear_ID;
        strRes += ",";
        strRes += avtData.nDeck_Neck_ID;
        strRes += ",";
        strRes += avtData.nDeck_Hand_ID;
        strRes += ",";
        strRes += avtData.nDeck_Middle_ID;
        strRes += ",";
        strRes += avtData.nDeck_Leg_ID;
        strRes += ",";
        strRes += avtData.nDeck_Other_ID;
        strRes += ",";
        strRes += avtData.nDeck_Bag_ID;
        strRes += ",";
        strRes += avtData.nEye_ID;
        strRes += ",";
        strRes += avtData.nMouth_ID;
        strRes += ",";
        strRes += avtData.nTattoo_ID;
        return strRes;
    }

    //將字符串轉成AvtData(雲端讀得的資料)
    static public AvtData String_To_AvtData(string strText)
    {
        AvtData result = new AvtData();
        // Empty fields are removed, so a string such as "1001,,2003" counts as two values, not
        // three, and falls into the shorter-list branch.
        string[] strData = strText.Split(new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries);
        if (strData.Length < 18)
        {
            DebugLogManager.Log("String_To_AvtData 字符串数量少于 18");

            List<int> tmpIDArray = new List<int>();
            for (int i = 0; i < strData.Length; ++i)
            {
                // A field that is not an integer makes Convert.ToInt32 throw a FormatException,
                // which this method does not catch.
                tmpIDArray.Add(Convert.ToInt32(strData[i]));
            }
            return ConvertToAvtDataFromArray(tmpIDArray);
        }
        // Values are read by position here. Any fields after the eighteenth are ignored.
        result.nHair_ID = Convert.ToInt32(strData[0]);
        result.nCoat_ID = Convert.ToInt32(strData[1]);
        result.nUpDress_ID = Convert.ToInt32(strData[2]);
        result.nDownDress_ID = Convert.ToInt32(strData[3]);
        result.nOnePieceDress_ID = Convert.ToInt32(strData[4]);
        result.nStocking_ID = Convert.ToInt32(strData[5]);
        result.nShoes_ID = Convert.ToInt32(strData[6]);
        result.nDeck_Head_ID = Convert.ToInt32(strData[7]);
        result.nDeck_Ear_ID = Convert.ToInt32(strData[8]);
        result.nDeck_Neck_ID = Convert.ToInt32(strData[9]);
        result.nDeck_Hand_ID = Convert.ToInt32(strData[10]);
        result.nDeck_Middle_ID = Convert.ToInt32(strData[11]);
        result.nDeck_Leg_ID = Convert.ToInt32(strData[12]);
        result.nDeck_Other_ID = Convert.ToInt32(strData[13]);
        result.nDeck_Bag_ID = Convert.ToInt32(strData[14]);
        result.nEye_ID = Convert.ToInt32(strData[15]);
        result.nMouth_ID = Convert.ToInt32(strData[16]);
        result.nTattoo_ID = Convert.ToInt32(strData[17]);
        return result;
    }

    /// <summary>
    /// Adds the nCMark of each of the fifteen worn clothing and accessory slots. Eye, mouth and
    /// tattoo give no score.
    /// </summary>
    static public int AvtData_To_Score(AvtData avtData)
    {
        //衣服<>分數
        int result = 0;
        List<int> allAvt = new List<int>();
        allAvt.Add(avtData.nHair_ID);
        allAvt.Add(avtData.nCoat_ID);
        allAvt.Add(avtData.nUpDress_ID);
        allAvt.Add(avtData.nDownDress_ID);
        allAvt.Add(avtData.nOnePieceDress_ID);
        allAvt.Add(avtData.nStocking_ID);
        allAvt.Add(avtData.nShoes_ID);
        allAvt.Add(avtData.nDeck_Head_ID);
        allAvt.Add(avtData.nDeck_Ear_ID);
        allAvt.Add(avtData.nDeck_Neck_ID);
        allAvt.Add(avtData.nDeck_Hand_ID);
        allAvt.Add(avtData.nDeck_Middle_ID);
        allAvt.Add(avtData.nDeck_Leg_ID);
        allAvt.Add(avtData.nDeck_Other_ID);
        allAvt.Add(avtData.nDeck_Bag_ID);
        for (int i = 0; i < allAvt.Count; i++)
        {
            // Skips empty slots (0 or below) and, in the next check, IDs not found in the attire
            // table, so neither adds anything.
            if (allAvt[i] > 0)
            {
                AttireTle AvtTle = AttireTleHelper.InStance().FindAttireTle(allAvt[i]);
                if (AvtTle != null)
                {
                    result += AvtTle.nCMark;
                }
            }
        }
        return result;
    }

    //id根據部位來排序
    static public List<int> AttireID_Taxis(List<int> inputList)
    {
        List<int> result = new List<int>();
        //髮
        for (int i = 0; i < inputList.Count; ++i)
        {
            if (inputList[i] >= 1000 && inputList[i] < 2000)
            {
                result.Add(inputList[i]);
            }
        }
        //大衣
        for (int i = 0; i < inputList.Count; ++i)
        {
            if (inputList[i] >= 2000 && inputList[i] < 3000)
            {
                result.Add(inputList[i]);
            }
        }

        //上衣
        for (int i = 0; i < inputList.Count; ++i)
        {
            if (inputList[i] >= 3000 && inputList[i] < 4000)
            {
                result.Add(inputList[i]);
            }
        }

        //髮 飾品
        for (int i = 0; i < inputList.Count; ++i)
        {
            // The 7000 block is taken out of numeric order, so it comes right after the 3000 block
            // and before 4000.
            if (inputList[i] >= 7000 && inputList[i] < 8000)
            {
                result.Add(inputList[i]);
            }
        }

        //連身
        for (int i = 0; i < inputList.Count; ++i)
        {
            if (inputList[i] >= 4000 && inputList[i] < 5000)
            {
                result.Add(inputList[i]);
            }
        }

        //襪子
        for (int i = 0; i < inputList.Count; ++i)
        {
            if (inputList[i] >= 5000 && inputList[i] < 6000)
            {
                result.Add(inputList[i]);
            }
        }


        //褲裙
        for (int i = 0; i < inputList.Count; ++i)
        {
            if (inputList[i] >= 6000 && inputList[i] < 7000)
            {
                result.Add(inputList[i]);
            }
        }


 
        //頭部飾品
        for (int i = 0; i < inputList.Count; ++i)
        {
            if (inputList[i] >= 8000 && inputList[i] < 9000)
            {
                result.Add(inputList[i]);
            }
        }
        

  
        //耳部飾品
        for (int i = 0; i < inputList.Count; ++i)
        {
            if (inputList[i] >= 9000 && inputList[i] < 10000)
            {
                result.Add(inputList[i]);
            }
        }

        //頸部飾品
        for (int i = 0; i < inputList.Count; ++i)
        {
            if (inputList[i] >= 10000 && inputList[i] < 11000)
            {
                result.Add(inputList[i]);
            }
        }

        //手部飾品
        for (int i = 0; i < inputList.Count; ++i)
        {
            if (inputList[i] >= 11000 && inputList[i] < 12000)
            {
                result.Add(inputList[i]);
            }
        }

        //腰部飾品
        for (int i = 0; i < inputList.Count; ++i)
        {
            if (inputList[i] >= 12000 && inputList[i] < 13000)
            {
                result.Add(inputList[i]);
            }
        }

        //足部飾品
        for (int i = 0; i < inputList.Count; ++i)
        {
            if (inputList[i] >= 13000 && inputList[i] < 14000)
            {
                result.Add(inputList[i]);
            }
        }

        //完全部其他飾品
        for (int i = 0; i < inputList.Count; ++i)
        {
            if (inputList[i] >= 14000 && inputList[i] < 15000)
            {
                result.Add(inputList[i]);
            }
        }

        //包包
        for (int i = 0; i < inputList.Count; ++i)
        {
            if (inputList[i] >= 15000 && inputList[i] < 16000)
            {
                result.Add(inputList[i]);
            }
        }
        return result;
    }

    //獲得道具
    static public void ShowItemGet(ItemDesc item)
    {
        // Shows a reward in the item-get window. The item's high value is the amount for
        // currencies and power, and the ID for materials and attire, whose low value is the count.
        // Unknown types show nothing.
        switch ((EGameItemType)item.type)
        {
            case EGameItemType.EITEM_TYPE_MONEY:
                // A zero amount returns before the window opens, so no empty popup appears.
                if (item.GetHLex() == 0)
                    return;
                GetItemWindow.Item_Get goldItem = new GetItemWindow.Item_Get();
                goldItem.eType = GetItemWindow.EItemType.Gold;
                goldItem.nID = 0;
                goldItem.nNum = item.GetHLex();
                // The window must be activated before SendMessage, which reaches only active
                // objects.
                Base.GetInit().GetWindow("Panel-ItemGetWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-ItemGetWindow").SendMessage("Add", goldItem, SendMessageOptions.DontRequireReceiver);
                break;
            case EGameItemType.EITEM_TYPE_GEM:
                if (item.GetHLex() == 0)
                    return;
                GetItemWindow.Item_Get gemItem = new GetItemWindow.Item_Get();
                gemItem.eType = GetItemWindow.EItemType.Gem;
                gemItem.nID = 0;
                gemItem.nNum = item.GetHLex();
                Base.GetInit().GetWindow("Panel-ItemGetWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-ItemGetWindow").SendMessage("Add", gemItem, SendMessageOptions.DontRequireReceiver);
                break;
            // Unlike the other types, materials have no zero check, so an ID of 0 is still added
            // to the window.
            case EGameItemType.EITEM_TYPE_MATERIAL:
                GetItemWindow.Item_Get materialItem = new GetItemWindow.Item_Get();
                materialItem.eType = GetItemWindow.EItemType.Materials;
                materialItem.nID = item.GetHLex();
                materialItem.nNum = item.GetLLex();
                Base.GetInit().GetWindow("Panel-ItemGetWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-ItemGetWindow").SendMessage("Add", materialItem, SendMessageOptions.DontRequireReceiver);
                break;
            case EGameItemType.EITEM_TYPE_ATTIRE:
                if (item.GetHLex() == 0)
                    return;
                GetItemWindow.Item_Get attireItem = new GetItemWindow.Item_Get();
                attireItem.eType = GetItemWindow.EItemType.Attire;
                attireItem.nID = item.GetHLex();
                attireItem.nNum = item.GetLLex();
                Base.GetInit().GetWindow("Panel-ItemGetWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-ItemGetWindow").SendMessage("Add", attireItem, SendMessageOptions.DontRequireReceiver);
                break;
            case EGameItemType.EITEM_TYPE_POWER:
                if (item.GetHLex() == 0)
                    return;
                GetItemWindow.Item_Get powerItem = new GetItemWindow.Item_Get();
                powerItem.eType = GetItemWindow.EItemType.Power;
                powerItem.nID = 0;
                powerItem.nNum = item.GetHLex();
                Base.GetInit().GetWindow("Panel-ItemGetWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-ItemGetWindow").SendMessage("Add", powerItem, SendMessageOptions.DontRequireReceiver);                
                break;                                          
        }
    }

    //伺服器通知
    static public void ShowNotice(int result)
    {
        string strContext = string.Empty;
        switch ((Notice)result)
        {
            case Notice.ENotice_Activities_NotAtTime:
                strContext = "活动时间未到";
                break;
            case Notice.ENotice_Store_InvalidIID:
                strContext = "非法的商城物品索引ID";
                break;
            case Notice.ENotice_Heart_InvalidOpt:
                strContext = "非法操作";
                break;
            case Notice.ENotice_Heart_AreaBusy:
                strContext = "竞技繁忙,稍后再试";
                break;
            case Notice.ENotice_Heart_SearchFailed:
                strContext = "很抱歉，没有搜寻到有资格做你对手的小伙伴，请继续寻找。";
                break;
            case Notice.ENotice_Heart_InvalidToken:
                strContext = "非法的通行令牌";
                break;
            case Notice.ENotice_Heart_NoArena:
                strContext = "超时，比赛已结束。";
                break;
            case Notice.ENotice_Heart_InvalidMinPrizeScore:
                strContext = "领奖未达到要求最低连胜";
                break;
            case Notice.ENotice_Heart_StillAlive:
                strContext = "系统繁忙，请等待。";
                break;
            case Notice.ENotice_Heart_MustAlive:
                strContext = "玩家需要复活";
                break;
            case Notice.ENotice_InviteCode_UseTooMuch:
                strContext = "邀请码已达最大使用次数";
                break;
            case Notice.ENotice_InviteCode_Invalid:
                strContext = "邀请码无效";
                break;
            case Notice.ENotice_InviteCode_MustOther:
                strContext = "不能使用自己的邀请码";
                break;
            case Notice.ENotice_InviteCode_UseTooMore:
                strContext = "使用邀请码次数已达到上限";
                break;
            case Notice.ENotice_InviteCode_RepeatUse:
                strContext = "不能重复使用邀请码";
                break;
            case Notice.ENotice_DailyExchange_InvalidTheme:
                strContext = "兑换主题数据已过期";
                break;
            case Notice.ENotice_DailyExchange_HashChanged:
                strContext = "今日已兑换";
                break;
            case Notice.ENotice_Challenge_NoFreePt:
                strContext = "今天的挑战次数用完了";
                break;
            case Notice.ENotice_OfflineShop_NotPrizeTime:
                strContext = "还没到领取的时间哦～～";
                break;
            case Notice.ENotice_PowerByNoTimes:
                strContext = "对不起，您今日的体力购买次数已用完~";
                break;
            case Notice.ENotice_NotEnoughtGold:
                strContext = "金币不足";
                break;
            case Notice.ENotice_NotEnoughGems:
                strContext = "宝石不够了";
                break;
            case Notice.ENotice_NotEnoughPower:
                strContext = "没有体力了，休息一下～～";
                break;
            case Notice.ENotice_NotEnoughStar:
                strContext = "星星素材没有了～～";
                break;
            case Notice.ENotice_ChalleageMustSetAvts:
                strContext = "挑战前必须先设置自己的装扮";
                break;
            case Notice.ENotice_OK:
                Debug.Log("ENotice_OK");
                return;
            case Notice.ENotice_PrizeCenter_NoPrize:
                Debug.Log("奖励中心无数据");
                return;
            case Notice.ENotice_HeartArena_NoLadies:
                // Logs the enum name. A value with no name in Notice prints as its number.
                Debug.Log("" + (Notice)result);
                return;
            case Notice.ENotice_ExchangeCode_TypeOnlyOncePLady:
                strContext = "这个兑换码只能用一次哦～";
                break;
            case Notice.ENotice_ExchangeCode_TypeInvalid:
                strContext = "此兑换码无效";
                break;
            case Notice.ENotice_Failed:
                strContext = "操作失败";
                break;
            case Notice.ENotice_Spring_NotEnoughRedPaper:
                strContext = "素材不足";
                break;
            case Notice.ENotice_Valentine_NotEnoughRose:
                strContext = "素材不足";
                break;
            case Notice.ENotice_NotEnough_Material:
                strContext = "素材不足";
                break;
            case Notice.ENotice_Valentine_GetPayGiftMoreMoney:
                strContext = "充值金额不够";
                break;
            case Notice.ENotice_Valentine_PayGiftHasGet:
                strContext = "不能重复领取";
                break;
            case Notice.ENotice_OnlineGoods_RandomShopFaild:
                strContext = "其他玩家还没有开店哦～";
                break;
            case Notice.ENotice_Server_Maintaining:
                strContext = "服务器维护中";
                break;
            case Notice.ENotice_Login_ApkInvalid:		///< 登陆失败, APK无效
                // Reports the numeric code to StatAgent as an event name, then offers only the
                // quit action.
                StatAgent.onEvent(((int)Notice.ENotice_Login_ApkInvalid).ToString());
                CueWindow.GetInit().Open("客户端出现异常，请重新下载安装！", E_CueType.OneButton, ExitGame);
                return;
            case Notice.ENotice_err_msg_illegal:		///< 无效的请求报文（解包失败）
                // Malformed-request and duplicate-login codes, and the ope, cmd and paras codes
                // below, share one message and relogin callback. Each sends its own code to
                // StatAgent.
                StatAgent.onEvent(((int)Notice.ENotice_err_msg_illegal).ToString());
                CueWindow.GetInit().Open("客户端数据异常，请重新登陆游戏！", E_CueType.OneButton, ReLoginGame);
                return;
            case Notice.ENotice_err_msg_anotherlogin:		///< 同名用户异地登录（可变参）
                StatAgent.onEvent(((int)Notice.ENotice_err_msg_anotherlogin).ToString());
                CueWindow.GetInit().Open("客户端数据异常，请重新登陆游戏！", E_CueType.OneButton, ReLoginGame);
                return;
            case Notice.ENotice_err_msg_ope:
                StatAgent.onEvent(((int)Notice.ENotice_err_msg_ope).ToString());
                CueWindow.GetInit().Open("客户端数据异常，请重新登陆游戏！", E_CueType.OneButton, ReLoginGame);
                return;
            case Notice.ENotice_err_msg_cmd:
                StatAgent.onEvent(((int)Notice.ENotice_err_msg_cmd).ToString());
                CueWindow.GetInit().Open("客户端数据异常，请重新登陆游戏！", E_CueType.OneButton, ReLoginGame);
                return;
            case Notice.ENotice_err_msg_paras:
                StatAgent.onEvent(((int)Notice.ENotice_err_msg_paras).ToString());
                CueWindow.GetInit().Open("客户端数据异常，请重新登陆游戏！", E_CueType.OneButton, ReLoginGame);
                return;

            case Notice.ENotice_err_msg_ver:		    ///< 服务端版本号比客户端请求版本号大
                // A version mismatch also relogs in, but unlike the protocol errors above it sends
                // no StatAgent event.
                CueWindow.GetInit().Open("版本更新，服务器维护中... ", E_CueType.OneButton, ReLoginGame);
                return;
            default :
                // Any code not listed falls through to a generic message with the enum name or
                // number added, so new server codes still reach the player.
                strContext = "数据异常！ " + (Notice)result;
                break;
        }
        // Reached only by cases that set strContext; the cases above that use return never open
        // the confirm window.
        Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", strContext, SendMessageOptions.DontRequireReceiver);
        Debug.Log(strContext);
    }

    /// <summary>
    /// Used as the CueWindow callback; passes true to LogOutPlatform.
    /// </summary>
    private static void ReLoginGame()
    {
        ShareManager.GetInit().LogOutPlatform(true);
    }

    private static void ExitGame()
    {
        Application.Quit();
    }

    //通過任務編號找到對應的任務節點編號
    static public int MissionID_To_MissionPointID(int nMissionID)
    {
        // Copies the keys first, then scans them in dictionary order and returns the first point
        // whose nMissionID matches. It returns 0 when none match, and Dispose_MissionData relies
        // on that.
        List<int> allMapPointKey = new List<int>(Singleton<MapHelper>.InStance().mMapPointsCollection.Keys);
        for (int i = 0; i < allMapPointKey.Count; ++i)
        {
            if (nMissionID == Singleton<MapHelper>.InStance().mMapPointsCollection[allMapPointKey[i]].nMissionID)
            {
                return Singleton<MapHelper>.InStance().mMapPointsCollection[allMapPointKey[i]].nID;
            }
        }
        return 0;
    }

    /// <summary>
    /// Rebuilds map unlock state from saved mission results, in three steps: reset every map, add
    /// pass points from each cleared mission, then work out the furthest open point and possibly
    /// open the next map. Each call starts over from zero, so calling it more than once gives the
    /// same result for the same data.
    /// </summary>
    static public void Dispose_MissionData()
    {
        //檢查地圖任務節點資料是否正確
        List<int> missionKey = new List<int>(Singleton<PlayerMissionHelper>.InStance().mMapMissionStatus.Keys);
        List<int> mapKey = new List<int>(Singleton<MapHelper>.InStance().mMapTleCollection.Keys);
        //先把每張圖的<>資料清空
        for (int i = 0; i < mapKey.Count; ++i )
        {
            // Every map is locked and scored zero first; only maps holding a recorded mission are
            // set active again below.
            Singleton<MapHelper>.InStance().mMapTleCollection[mapKey[i]].isActive = 0;
            Singleton<MapHelper>.InStance().mMapTleCollection[mapKey[i]].nPassEva = 0;
            if (Singleton<MapHelper>.InStance().mMapTleCollection[mapKey[i]].nPassCondition == 5)
            {
                // Condition 5 is scored from the wardrobe count here, not per mission; its case
                // below adds nothing.
                Singleton<MapHelper>.InStance().mMapTleCollection[mapKey[i]].nPassEva = GetCurAttireTotalNum();
            }
        }

        //遍歷當前已通關任務，依據規則給予地圖開始結束點
        for (int i = 0; i < missionKey.Count; ++i)
        {
            int nMissionScore = PlayerMissionHelper.InStance().mMapMissionStatus[missionKey[i]].score;
            EMissionEvaLV eLV = Common.MissionEvaLvByScore(nMissionScore);
            int nMPid = MissionID_To_MissionPointID(missionKey[i]);
            MissionPoint mpTle = Singleton<MapHelper>.InStance().FindMapMissionPoint(nMPid);
            // Missions whose point or map cannot be found are skipped and add no score.
            if (mpTle != null && Singleton<MapHelper>.InStance().mMapTleCollection.ContainsKey(mpTle.nMap))
            {
                int nMapID = mpTle.nMap;
                Singleton<MapHelper>.InStance().mMapTleCollection[nMapID].isActive = 1;
                switch (Singleton<MapHelper>.InStance().mMapTleCollection[nMapID].nPassCondition)
                {
                    case 1:
                        //任意6個S以上評價
                        if (eLV >= EMissionEvaLV.EMISSIONEVA_LV_S)
                        {
                            Singleton<MapHelper>.InStance().mMapTleCollection[nMapID].nPassEva++;
                        }
                        break;
                    // Points add up across missions on the same map. For example, one S and one
                    // SSS give 1 + 3 = 4.
                    case 2:
                        //獲得S評價1分、獲得SS評價2分、獲得SSS評價3分
                        if (eLV == EMissionEvaLV.EMISSIONEVA_LV_S)
                        {
                            Singleton<MapHelper>.InStance().mMapTleCollection[nMapID].nPassEva += 1;
                        }
                        else if (eLV == EMissionEvaLV.EMISSIONEVA_LV_SS)
                        {
                            Singleton<MapHelper>.InStance().mMapTleCollection[nMapID].nPassEva += 2;
                        }
                        else if (eLV == EMissionEvaLV.EMISSIONEVA_LV_SSS)
                        {
                            Singleton<MapHelper>.InStance().mMapTleCollection[nMapID].nPassEva += 3;
                        }
                        break;
                    case 3:
                        //獲得SSS評價
                        if (eLV >= EMissionEvaLV.EMISSIONEVA_LV_SSS)
                        {
                            Singleton<MapHelper>.InStance().mMapTleCollection[nMapID].nPassEva++;
                        }
                        break;
                    case 4:
                        //獲得SSS+評價
                        if (eLV >= EMissionEvaLV.EMISSIONEVA_LV_SSS_2)
                        {
                            Singleton<MapHelper>.InStance().mMapTleCollection[nMapID].nPassEva++;
                        }
                        break;
                    case 5:
                        //擁有100件以上衣物
                        break;
                }
                
            }
        }
        //地圖資料設置完成

        //判斷最終節點
        PlayerHelper.InStance().nMaxActivePoint = 1;
        int mission_max = -1;
        for (int i = 0; i < missionKey.Count; ++i)
        {
            int nMissionScore = PlayerMissionHelper.InStance().mMapMissionStatus[missionKey[i]].score;
            EMissionEvaLV eLV = Common.MissionEvaLvByScore(nMissionScore);
            // Takes the highest mission ID rated A or better, so higher IDs are treated as later
            // in the route. If none qualify, mission_max stays -1, MissionID_To_MissionPointID
            // returns 0, and the branch below is skipped when no point 0 exists.
            if (eLV >= EMissionEvaLV.EMISSIONEVA_LV_A && mission_max < missionKey[i])
            {
                mission_max = missionKey[i];
            }
        }
        int nMaxMPid = MissionID_To_MissionPointID(mission_max);
        MissionPoint mMaxMp = Singleton<MapHelper>.InStance().FindMapMissionPoint(nMaxMPid);
        if (mMaxMp != null)
        {
            //最後一個通關點的下個節點
            MissionPoint mNextPoint = MapHelper.InStance().FindMapMissionPoint(mMaxMp.nNextPoint);
            if (mNextPoint != null)
            {
                // When the next point carries no mission, the cleared point itself is stored.
                // Otherwise the next point's ID is stored. If no next point exists, the value
                // stays at 1.
                if (mNextPoint.nMissionID == 0)
                {
                    //開啟下個節點
                    PlayerHelper.InStance().nMaxActivePoint = (uint)mMaxMp.nID;
                }
                else
                {
                    //開啟下個任務
                    PlayerHelper.InStance().nMaxActivePoint = (uint)mMaxMp.nNextPoint;
                }
            }

            // Opens the next map only when the map has reached its pass value and the cleared
            // point is the one just before nLastPoint. Both conditions must hold.
            if (Singleton<MapHelper>.InStance().mMapTleCollection.ContainsKey(mMaxMp.nMap) 
                && Singleton<MapHelper>.InStance().mMapTleCollection[mMaxMp.nMap].nPassEva >= Singleton<MapHelper>.InStance().mMapTleCollection[mMaxMp.nMap].nPassVal
                && (nMaxMPid == Singleton<MapHelper>.InStance().mMapTleCollection[mMaxMp.nMap].nLastPoint - 1))
            {
                //假如通關的節點是此地圖的最後一個節點
                int nNextMapID = Singleton<MapHelper>.InStance().mMapTleCollection[mMaxMp.nMap].nNextMapID;
                if (Singleton<MapHelper>.InStance().mMapTleCollection.ContainsKey(nNextMapID))
                {
                    //設置下個地圖為選擇狀態，設置下個地圖第一個節點為選擇狀態
                    Singleton<MapHelper>.InStance().mMapTleCollection[nNextMapID].isActive = 1;
                    // Moves the open point to the new map's nFirstPoint + 1, replacing the value
                    // set above.
                    PlayerHelper.InStance().nMaxActivePoint = (uint)(Singleton<MapHelper>.InStance().mMapTleCollection[nNextMapID].nFirstPoint + 1);
                    m_nNewUnlockMapID = nNextMapID;
                }
            }
        }

        //若是換系統測試用的直接開到某點
        if (System.IO.File.Exists("/mnt/sdcard/mhthz.txt") && (ServerInfo.GetInit().CurPoint > 0))
        {
            PlayerHelper.InStance().nMaxActivePoint = (uint)ServerInfo.GetInit().CurPoint;
        }
    }

    /// <summary>
    /// Counts every wardrobe entry whose nActiveFlag is 1, across all non-null rows of the jagged
    /// depot array; null rows are skipped. Used as the condition-5 pass score.
    /// </summary>
    static public int GetCurAttireTotalNum()
    {
        int result = 0;
        for(int i = 0; i< AttrireDepotHelper.InStance().mClothDepot.Length; ++i)
        {
            if (AttrireDepotHelper.InStance().mClothDepot[i] != null )
            {
                for (int j = 0; j < AttrireDepotHelper.InStance().mClothDepot[i].Length; ++j)
                {
                    if (AttrireDepotHelper.InStance().mClothDepot[i][j].nActiveFlag == 1)
                    {
                        result += 1;
                    }
                }
            }
        }

        Debug.Log(string.Format("当前拥有衣服总数：{0}", result));
        return result;
    }

    /// <summary>
    /// Returns the resource ID of the default room background, or 0 when that background is not in
    /// the table.
    /// </summary>
    static public int GetCurRoomBGResID()
    {
        int nResult = 0;
        ClothRoomBG Tle = ClothRoomBGHelper.InStance().FindClothRoomBG(ClothRoomBGHelper.InStance().mDefaultBg);
        if (Tle == null)
        {
           
        }
        else
        {
            nResult = Tle.res;
        }
        return nResult;
    }

	// Close db connection
    void OnDisable()
	{
		if (Singleton<DBHelper>.InStance().GetTleDBHelper () != null)
			Singleton<DBHelper>.InStance().GetTleDBHelper().Close ();
	}

    /// <summary>
    /// Going to the background sends a logout request and ignores the reply; the false argument is
    /// passed on to PostLit. Returning to the foreground only records the flag and sends nothing.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
		isPause = pauseStatus;
		if (isPause) 
		{
			CSAskLogout askLogout = new CSAskLogout();			
			UnityHttpHelper.InStance().PostLit(askLogout, 10000, (JObject resp)=>{

			}, false);
		}
    }
}
