/*
 * Turns a numeric clothing ID into loaded prefab assets plus positioning offsets, and hands them
 * to sibling components by message. The entry point splits the ID into a part code (the thousands)
 * and an item index (the remainder), then starts one coroutine for that part type. Each coroutine
 * reads the cached asset-bundle record from the ClothingResManager singleton and downloads any
 * missing front bundle, and for some parts a back bundle, through WWW using paths from
 * DownloadManager. It also reads offsets from a GameData component found by tag. ReturnResource
 * packs the results and broadcasts them as a SetClothingResource message, and the bundle record
 * then goes back to the manager so later loads of the same ID skip the download.
 */
using UnityEngine;
using System.Collections;
using System;
using Object = UnityEngine.Object;

/// <summary>
/// Unity component whose results reach only MonoBehaviours on its own GameObject, because delivery
/// goes through SendMessage on this object, so a receiver of SetClothingResource has to live
/// alongside it.
/// </summary>
public class ClothingGetRes : MonoBehaviour {

    /// <summary>
    /// GameData component found through the "GameData" tag on the first load and reused afterwards.
    /// Every Load_ coroutine reads offsets from it without a null check, so it has to be set before
    /// any of them runs; LoadClothingRes sets it before it dispatches.
    /// </summary>
    private GameData m_GameData;

    /// <summary>
    /// Optional object whose local scale is reset to (1,1,1) each time a result is delivered; if it
    /// is left null, the reset is skipped.
    /// </summary>
    public GameObject m_Scale_Obj;

	/// <summary>
	/// Does no setup; the GameData reference is resolved lazily on the first load.
	/// </summary>
	public ClothingGetRes () {
	}

	/// <summary>
	/// Dispatches one ID to its part-specific loader and returns at once; the result comes back
	/// only through the SetClothingResource message. When every needed bundle is already cached,
	/// the coroutine reaches no yield, so the message is sent before StartCoroutine returns;
	/// otherwise it arrives in a later frame after the download completes.
	/// </summary>
	private void LoadClothingRes(int nID)
	{
        // Catches failures of the tag lookup and of starting the coroutine, and only logs them, so
        // the caller never sees an exception or any other failure signal from this method.
        try {
            // The lookup runs only while the reference is null. If no object carries the tag,
            // FindWithTag yields null and GetComponent throws; that exception is logged below, the
            // field stays null, and the next call retries the lookup.
            if (null == m_GameData)
            {
                m_GameData = GameObject.FindWithTag("GameData").GetComponent<GameData>();
            }

            // ID 0 means nothing to load. It is checked after the GameData lookup, so the lookup
            // still happens, but no coroutine starts and no SetClothingResource message is sent
            // for it.
            if (0 == nID)
            {
                return;
            }

            // The thousands select the part and the remainder, taken again inside each loader,
            // selects the item. For example, 3017 gives part value 3 and index 17. Integer
            // division truncates toward zero, so IDs from 1 to 999 give part value 0, and a
            // negative ID such as -1005 gives part -1.
            AttireTle.EAvtPart ePart = (AttireTle.EAvtPart)(nID / 1000);
            // Each case starts one coroutine, and that coroutine decides which offset and bundle
            // names are built. A new part type therefore needs both a case here and a loader
            // below, or its IDs fall to the default branch.
            switch (ePart)
            {
                case AttireTle.EAvtPart.OVERCOAT:
                    {
                        StartCoroutine(Load_Coat(nID));
                        break;
                    }
                case AttireTle.EAvtPart.CLOTH:
                    {
                        StartCoroutine(Load_UpDress(nID));
                        break;
                    }
                case AttireTle.EAvtPart.PANTS:
                    {
                        StartCoroutine(Load_DownDress(nID));
                        break;
                    }
                case AttireTle.EAvtPart.DRESS:
                    {
                        StartCoroutine(Load_OnePieceDress(nID));
                        break;
                    }
                case AttireTle.EAvtPart.HAIRFRONT:
                    {
                        StartCoroutine(Load_Hair(nID));
                        break;
                    }
                case AttireTle.EAvtPart.SOCKS:
                    {
                        StartCoroutine(Load_Stocking(nID));
                        break;

                    }
                case AttireTle.EAvtPart.SHOOES:
                    {
                        StartCoroutine(Load_Shoes(nID));
                        break;
                    }
                case AttireTle.EAvtPart.HEADDRESS:
                    {
                        StartCoroutine(Load_Deck_Head(nID));
                        break;
                    }
                case AttireTle.EAvtPart.EARRINGS:
                    {
                        StartCoroutine(Load_Deck_Ear(nID));
                        break;
                    }
                case AttireTle.EAvtPart.NECKLACE:
                    {
                        StartCoroutine(Load_Deck_Neck(nID));
                        break;
                    }
                case AttireTle.EAvtPart.BRACELET:
                    {
                        StartCoroutine(Load_Deck_Hand(nID));
                        break;
                    }
                case AttireTle.EAvtPart.WAISTDEC:
                    {
                        StartCoroutine(Load_Deck_Middle(nID));
                        break;
                    }
                case AttireTle.EAvtPart.ANKLET:
                    {
                        StartCoroutine(Load_Deck_Leg(nID));
                        break;
                    }
                case AttireTle.EAvtPart.SPECIAL:
                    {
                        StartCoroutine(Load_Deck_Other(nID));
                        break;
                    }
                case AttireTle.EAvtPart.BAG:
                    {
                        StartCoroutine(Load_Deck_Bag(nID));
                        break;
                    }
                // Part values with no case, including any value outside the enum's members, are
                // ignored silently: no coroutine runs and no message is sent.
                default:
                    break;
            }
        } catch(Exception ex){
            // Only logged; the caller gets no indication that dispatch failed.
            Debug.Log(ex.ToString());
        }
    }

    /// <summary>
    /// Maps a bundle name such as prefab-coat-front-17 to the location WWW loads from by asking the
    /// DownloadManager singleton. Building the actual URL or file path is left to that manager, and
    /// an exception from it is caught by the loader that called this.
    /// </summary>
    private string GetPath(string strName)
    {
        DownloadManager download = DownloadManager.GetInit();
        string str = download.GetPath(strName);
        return str;
    } 

    /// <summary>
    /// Packs one load result and broadcasts it. prefab_1 and offset_1 describe the back layer.
    /// Single-layer loaders pass a null prefab_1 and a default ClothingOffset, and either prefab
    /// can be null after a failed download, so receivers have to handle null prefabs.
    /// </summary>
    private void ReturnResource(int nID, Object prefab_0, Object prefab_1, ClothingOffset offset_0, ClothingOffset offset_1)
    {
        ClothingResInfo clothingResInfo_0;
        clothingResInfo_0 = new ClothingResInfo();
        clothingResInfo_0.nID = nID;
        clothingResInfo_0.prefab_0 = prefab_0;
        clothingResInfo_0.prefab_1 = prefab_1;
        clothingResInfo_0.offset_0 = offset_0;
        clothingResInfo_0.offset_1 = offset_1;

        // The scale reset happens before the message is sent, so receivers that place the new
        // prefabs see m_Scale_Obj at unit scale.
        if (null != m_Scale_Obj)
        {
            m_Scale_Obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        // SendMessage calls SetClothingResource on every MonoBehaviour of this GameObject that
        // defines it. DontRequireReceiver stops Unity from reporting an error when none does, in
        // which case the result is simply dropped.
        SendMessage("SetClothingResource", clothingResInfo_0, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Loads the front and back layers of an overcoat, and serves as the pattern for every loader
    /// below. For each layer it reads the offset, takes the bundle from the cache or downloads it,
    /// then reports both layers and stores the cache record. The back download starts only after
    /// the front one has finished, so an uncached coat costs two sequential downloads.
    /// </summary>
    IEnumerator Load_Coat(int nID)
    {
        // Item index within the part: 1017 gives 17. It is the only number in the offset and
        // bundle names built below, and the part-specific prefixes keep equal indices of different
        // parts apart.
        int nIndex = nID % 1000;

        // These are the defaults reported for a layer that fails: a null prefab, and a freshly
        // built offset that the GameData lookup then replaces.
        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        // Cache record for this exact ID: ab_0 holds the front bundle and ab_1 the back one. Its
        // fields are read directly, so the manager must return a non-null record; for an ID that
        // has never been stored, both fields need to be null so that both layers get downloaded.
        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);

        // The offset key uses a .png name such as coat-front-17.png, while the bundle name below
        // uses a prefab- prefix and no suffix. The two lookups are independent, so the offset is
        // filled in even when the bundle fails to load.
        offset_0 = m_GameData.GetClothingOffset(string.Format("coat-front-{0}.png", nIndex));
        
        // Cache hit: the bundle's main asset is reused, and this layer has no download and no
        // yield.
        if (null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            // Declared outside the try so the yield below can use it; if GetPath or the WWW
            // constructor throws, it stays null.
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-coat-front-{0}", nIndex)));
            }
            catch (Exception ex)
            {
                Debug.Log("MemoryErr_" + ex.ToString());
            }

            // Suspends until the download completes. If www_0 is null, Unity resumes on the next
            // frame, the read of www_0.error below throws, and the catch logs it, leaving prefab_0
            // null.
            yield return www_0;

            try
            {
                // Success needs both no error text and a loaded bundle. Either failing leaves
                // prefab_0 null and ab_0 unset, so the next load of this ID tries the download
                // again.
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    // Recording the bundle is what later lets a load of this ID take the cache
                    // branch above; the record reaches the manager through AddAssetBundleInfo at
                    // the end.
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    // Failures are logged through DebugLogManager with the WWW error text. The
                    // coroutine carries on to the back layer and still reports whatever did load.
                    DebugLogManager.Log(string.Format( "Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
                Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // The back layer repeats the front steps with coat-back names and fills prefab_1 and ab_1.
        // It runs even when the front layer failed, so a coat can arrive with only its back.
        offset_1 = m_GameData.GetClothingOffset(string.Format("coat-back-{0}.png", nIndex));
        if ( null != info.ab_1)
        {
            prefab_1 = info.ab_1.mainAsset;
        }
        else
        {
            WWW www_1 = null;
            try
            {
                www_1 = new WWW(GetPath( string.Format("prefab-coat-back-{0}", nIndex)));
            }
            catch (Exception ex)
            {
                Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www_1;

            try
            {
                if (null == www_1.error && null != www_1.assetBundle)
                {
                    prefab_1 = www_1.assetBundle.mainAsset;
                    info.ab_1 = www_1.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_1.error));
                }
            }
            catch (Exception ex)
            {
                Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // A message is sent even when one or both downloads failed, with null in place of each
        // missing prefab.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        // Stores the record, including any newly downloaded bundles, under the same ID. It runs
        // only after both downloads, so two loads of one uncached ID that start before either
        // finishes each miss the cache and each download.
        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }
    
    /// <summary>
    /// Two-layer loader for hair, following the coat's steps with hair-front-N and hair-back-N
    /// names.
    /// </summary>
    IEnumerator Load_Hair(int nID)
    {
        int nIndex = nID % 1000;

        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        // The front and back bundles are cached in the same record, so a hair item with a cached
        // front but a missing back downloads only the back.
        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);

        offset_0 = m_GameData.GetClothingOffset(string.Format("hair-front-{0}.png", nIndex));

        if (null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-hair-front-{0}", nIndex)));
            }
            catch (Exception ex)
            {
                Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
                Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // The back offset is read through GetComponent<GameData>() on m_GameData's GameObject
        // rather than from m_GameData directly; either way a GameData component serves the lookup.
        offset_1 = m_GameData.GetComponent<GameData>().GetClothingOffset(string.Format("hair-back-{0}.png", nIndex));
        if ( null != info.ab_1)
        {
            prefab_1 = info.ab_1.mainAsset;
        }
        else
        {
            WWW www_1 = null;
            try
            {
                www_1 = new WWW( GetPath(string.Format("prefab-hair-back-{0}", nIndex)));
            }
            catch (Exception ex)
            {
                Debug.Log("MemoryErr_" + ex.ToString());
            }

            // This wait happens only when ab_1 was not cached; otherwise the back layer adds no
            // delay.
            yield return www_1;

            try
            {
                if (null == www_1.error && null != www_1.assetBundle)
                {
                    prefab_1 = www_1.assetBundle.mainAsset;
                    info.ab_1 = www_1.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_1.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // Front and back hair always arrive together in one message, never as two partial updates.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }

    /// <summary>
    /// Two-layer loader for one-piece dresses. The front names have no front segment
    /// (one-piece-dress-17.png and prefab-one-piece-dress-17), while the back names add one
    /// (one-piece-dress-back-17.png and prefab-one-piece-dress-back-17).
    /// </summary>
    IEnumerator Load_OnePieceDress(int nID)
    {
        int nIndex = nID % 1000;

        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        // The same record layout is used as for the other parts: ab_0 for the dress front, ab_1
        // for its back.
        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);

        offset_0 = m_GameData.GetClothingOffset(string.Format("one-piece-dress-{0}.png", nIndex));

        if (null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-one-piece-dress-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // The back offset key inserts -back before the index, matching the bundle name below.
        offset_1 = m_GameData.GetClothingOffset(string.Format("one-piece-dress-back-{0}.png", nIndex));
        if ( null != info.ab_1)
        {
            prefab_1 = info.ab_1.mainAsset;
        }
        else
        {
            WWW www_1 = null;
            try
            {
                www_1 = new WWW( GetPath(string.Format("prefab-one-piece-dress-back-{0}", nIndex)));
            }
            catch (Exception ex)
            {
                Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www_1;

            try
            {
                if (null == www_1.error && null != www_1.assetBundle)
                {
                    prefab_1 = www_1.assetBundle.mainAsset;
                    info.ab_1 = www_1.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_1.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // Both dress layers are reported together, with null for any layer that failed.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }

    /// <summary>
    /// Two-layer loader for tops, naming its layers up-dress-N and up-dress-back-N in the same
    /// pattern as the one-piece dress.
    /// </summary>
    IEnumerator Load_UpDress(int nID)
    {
        int nIndex = nID % 1000;

        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);

        offset_0 = m_GameData.GetClothingOffset(string.Format("up-dress-{0}.png", nIndex));

        if (null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-up-dress-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // The back offset and bundle are fetched only after the front download, if any, has
        // completed.
        offset_1 = m_GameData.GetClothingOffset(string.Format("up-dress-back-{0}.png", nIndex));
        if ( null != info.ab_1)
        {
            prefab_1 = info.ab_1.mainAsset;
        }
        else
        {
            WWW www_1 = null;
            try
            {
                www_1 = new WWW( GetPath(string.Format("prefab-up-dress-back-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www_1;

            try
            {
                if (null == www_1.error && null != www_1.assetBundle)
                {
                    prefab_1 = www_1.assetBundle.mainAsset;
                    info.ab_1 = www_1.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_1.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // Reported before the record is handed back to the manager, as in every loader.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }

    /// <summary>
    /// Two-layer loader for bottoms, using down-dress-N for the front and down-dress-back-N for the
    /// back.
    /// </summary>
    IEnumerator Load_DownDress(int nID)
    {
        int nIndex = nID % 1000;

        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);
        
        offset_0 = m_GameData.GetClothingOffset(string.Format("down-dress-{0}.png", nIndex));

        if (null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-down-dress-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // The back layer is loaded even when the front failed; the two layers are independent
        // apart from running in order.
        offset_1 = m_GameData.GetClothingOffset(string.Format("down-dress-back-{0}.png", nIndex));
        if ( null != info.ab_1)
        {
            prefab_1 = info.ab_1.mainAsset;
        }
        else
        {
            WWW www_1 = null;
            try
            {
                www_1 = new WWW( GetPath(string.Format("prefab-down-dress-back-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www_1;

            try
            {
                if (null == www_1.error && null != www_1.assetBundle)
                {
                    prefab_1 = www_1.assetBundle.mainAsset;
                    info.ab_1 = www_1.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_1.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // Either prefab may be null here if its download failed; the offsets are still those read
        // from GameData.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }

    /// <summary>
    /// Single-layer loader for stockings. Only the front offset and bundle are fetched, so prefab_1
    /// stays null, offset_1 stays a default-constructed ClothingOffset, and ab_1 of the cache
    /// record is never read or written.
    /// </summary>
    IEnumerator Load_Stocking(int nID)
    {
        // The index comes from the remainder, as in the two-layer loaders; for example, 4005 gives
        // stocking-5.png and prefab-stocking-5.
        int nIndex = nID % 1000;

        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);

        offset_0 = m_GameData.GetClothingOffset(string.Format("stocking-{0}.png", nIndex));

        if (null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-stocking-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            // This is the only possible wait in this loader. With a cached ab_0, the whole
            // coroutine finishes inside StartCoroutine.
            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // prefab_1 is always null here, so receivers get a one-layer result for stockings.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }


    /// <summary>
    /// Single-layer loader for shoes, like Load_Stocking, using shoes-N.png for the offset and
    /// prefab-shoes-N for the bundle.
    /// </summary>
    IEnumerator Load_Shoes(int nID)
    {
        int nIndex = nID % 1000;

        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);

        offset_0 = m_GameData.GetClothingOffset(string.Format("shoes-{0}.png", nIndex));

        if (null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-shoes-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // Reports the shoe with a null back layer and a default back offset.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }

    /// <summary>
    /// Two-layer loader for head decorations, using deck-head-N and deck-head-back-N names.
    /// </summary>
    IEnumerator Load_Deck_Head(int nID)
    {
        int nIndex = nID % 1000;

        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);

        offset_0 = m_GameData.GetClothingOffset(string.Format("deck-head-{0}.png", nIndex));
        
        if (null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-deck-head-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        offset_1 = m_GameData.GetClothingOffset(string.Format("deck-head-back-{0}.png", nIndex));
        if (null != info.ab_1)
        {
            prefab_1 = info.ab_1.mainAsset;
        }
        else
        {
            // The back layer reuses the local name www_0 inside its own block, but its results
            // still go to prefab_1 and ab_1 like every other back layer.
            WWW www_0 = null;
            try
            {
                www_0 = new WWW(GetPath( string.Format("prefab-deck-head-back-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            // A second sequential wait, reached only when the back bundle was not cached.
            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_1 = www_0.assetBundle.mainAsset;
                    info.ab_1 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // Both head-decoration layers are reported in one message.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }

    /// <summary>
    /// Single-layer loader for ear decorations, built on deck-ear-N names; prefab_1 stays null.
    /// </summary>
    IEnumerator Load_Deck_Ear(int nID)
    {
        int nIndex = nID % 1000;

        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);

        offset_0 = m_GameData.GetClothingOffset(string.Format("deck-ear-{0}.png", nIndex));

        if ( null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-deck-ear-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            // The only suspension point; with ab_0 cached there is none.
            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // Reports the front layer only, then stores the record so the next load of this ID reuses
        // ab_0.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }

    /// <summary>
    /// Single-layer loader for neck decorations, built on deck-neck-N names; the back layer is
    /// never loaded.
    /// </summary>
    IEnumerator Load_Deck_Neck(int nID)
    {
        int nIndex = nID % 1000;

        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);

        offset_0 = m_GameData.GetClothingOffset(string.Format("deck-neck-{0}.png", nIndex));

        if ( null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-deck-neck-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            // Waits for the neck bundle only on a cache miss.
            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // prefab_1 and offset_1 are still their initial null and default values.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }

    /// <summary>
    /// Two-layer loader for hand decorations, using deck-hand-N and deck-hand-back-N names. Like
    /// the head loader, it reuses the name www_0 for the back download, while the results go to
    /// prefab_1 and ab_1.
    /// </summary>
    IEnumerator Load_Deck_Hand(int nID)
    {
        int nIndex = nID % 1000;

        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);

        offset_0 = m_GameData.GetClothingOffset(string.Format("deck-hand-{0}.png", nIndex));

        if ( null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-deck-hand-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // The back offset is looked up whether or not the front layer loaded.
        offset_1 = m_GameData.GetClothingOffset(string.Format("deck-hand-back-{0}.png", nIndex));
        if ( null != info.ab_1)
        {
            prefab_1 = info.ab_1.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-deck-hand-back-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_1 = www_0.assetBundle.mainAsset;
                    info.ab_1 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // Both hand-decoration layers are reported together.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }

    /// <summary>
    /// Single-layer loader for waist decorations, built on deck-middle-N names.
    /// </summary>
    IEnumerator Load_Deck_Middle(int nID)
    {
        int nIndex = nID % 1000;

        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);

        offset_0 = m_GameData.GetClothingOffset(string.Format("deck-middle-{0}.png", nIndex));

        if ( null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-deck-middle-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            // This is the only wait; a cached ab_0 makes the load complete without yielding.
            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // Reports a one-layer result with a null back prefab.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }


    /// <summary>
    /// Single-layer loader for ankle decorations, built on deck-leg-N names.
    /// </summary>
    IEnumerator Load_Deck_Leg(int nID)
    {
        int nIndex = nID % 1000;

        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);

        offset_0 = m_GameData.GetClothingOffset(string.Format("deck-leg-{0}.png", nIndex));

        if ( null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-deck-leg-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            // Suspends only on a cache miss for the front bundle.
            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // The back layer is not used for this part, so only prefab_0 can be non-null.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }

    /// <summary>
    /// Two-layer loader for the special part, using deck-other-N and deck-other-back-N names. Both
    /// offsets are read through GetComponent&lt;GameData&gt;() on m_GameData's GameObject.
    /// </summary>
    IEnumerator Load_Deck_Other(int nID)
    {
        int nIndex = nID % 1000;

        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);

        offset_0 = m_GameData.GetComponent<GameData>().GetClothingOffset(string.Format("deck-other-{0}.png", nIndex));

        if ( null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-deck-other-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // The back layer is processed after the front one regardless of whether the front download
        // succeeded.
        offset_1 = m_GameData.GetComponent<GameData>().GetClothingOffset(string.Format("deck-other-back-{0}.png", nIndex));
        if (null != info.ab_1)
        {
            prefab_1 = info.ab_1.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-deck-other-back-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_1 = www_0.assetBundle.mainAsset;
                    info.ab_1 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // Both layers of the special part are reported in one message.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }

    /// <summary>
    /// Single-layer loader for bags, built on deck-bag-N names. Its offset is read through
    /// GetComponent&lt;GameData&gt;() on m_GameData's GameObject.
    /// </summary>
    IEnumerator Load_Deck_Bag(int nID)
    {
        int nIndex = nID % 1000;

        Object prefab_0 = null;
        ClothingOffset offset_0 = new ClothingOffset();

        Object prefab_1 = null;
        ClothingOffset offset_1 = new ClothingOffset();

        S_AssetBundleInfo info = ClothingResManager.GetInit().GetAssetBundleInfo(nID);

        offset_0 = m_GameData.GetComponent<GameData>().GetClothingOffset(string.Format("deck-bag-{0}.png", nIndex));

        if ( null != info.ab_0)
        {
            prefab_0 = info.ab_0.mainAsset;
        }
        else
        {
            WWW www_0 = null;
            try
            {
                www_0 = new WWW( GetPath(string.Format("prefab-deck-bag-{0}", nIndex)));
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }

            // The only wait in this loader, skipped when ab_0 is cached.
            yield return www_0;

            try
            {
                if (null == www_0.error && null != www_0.assetBundle)
                {
                    prefab_0 = www_0.assetBundle.mainAsset;
                    info.ab_0 = www_0.assetBundle;
                }
                else
                {
                    DebugLogManager.Log(string.Format("Load Error {0}", www_0.error));
                }
            }
            catch (Exception ex)
            {
               Debug.Log("MemoryErr_" + ex.ToString());
            }
        }

        // Reports the bag with a null back layer, then stores the record so later bag loads of
        // this ID reuse the bundle.
        ReturnResource(nID, prefab_0, prefab_1, offset_0, offset_1);

        ClothingResManager.GetInit().AddAssetBundleInfo(nID, info);
    }
}
