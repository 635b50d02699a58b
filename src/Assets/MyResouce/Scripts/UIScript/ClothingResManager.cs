/*
 * Keeps loaded asset bundles in a dictionary keyed by int, behind a lazily created singleton. Each
 * S_AssetBundleInfo holds up to two bundles, ab_0 and ab_1. Add refuses duplicate ids, Get returns
 * a fresh empty info when the id is missing, and Del and ClearAllAssetBundle call Unload(true) on
 * both bundles before removing the entry. A non-forced clear skips ids that GameData.IsUsed
 * reports, and disabling the component forces a full clear.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * 	该类用于处理AssetBundle的管理
 */


public class ClothingResManager : MonoBehaviour {

    Dictionary<int, S_AssetBundleInfo> AssetBundleList = new Dictionary<int, S_AssetBundleInfo>();

	/*
	 * 	pInit:用于处理游戏中的图片加载等资源，打开游戏时并不需要将所有的资源读取到内存
	 * 	里，而是根据游戏场景需要逐渐的下载，并进行加载，加载后的资源需要在退出游戏后的一
	 * 	段时间将加载的资源卸载掉，否则将导致内存的溢出。这里就用到ClothingResManager类的
	 * 	AssetBundleList-eg:该参数用于记录下载的AssetBundle.
	 */
	static ClothingResManager pInit = null;
	/// <summary>
	/// The first call creates a new GameObject that carries this component, and later calls return
	/// that same instance.
	/// </summary>
	public static ClothingResManager GetInit()
	{
		if( pInit == null )
		{
			GameObject go = new GameObject("ClothingResManager");
			pInit = go.AddComponent<ClothingResManager>();
		}
		return pInit;
	}

    /// <summary>
    /// 添加一个 Assetbundle
    /// </summary>
    /// <param name="id"></param>
    /// <param name="info"></param>
    public bool AddAssetBundleInfo(int id, S_AssetBundleInfo info) 
    {
        // On a duplicate id the existing entry is kept, the new info is not stored, and the method
        // returns false.
        if (!AssetBundleList.ContainsKey(id))
        {
            AssetBundleList.Add(id, info);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 通过 Index 获取一个 AssetBundle
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public S_AssetBundleInfo GetAssetBundleInfo(int id)
    {
        if (AssetBundleList.ContainsKey(id))
            return AssetBundleList[id];
        // A missing id returns a newly constructed info instead of a stored one, so callers must
        // check its fields to detect a miss.
        return new S_AssetBundleInfo();
    }

    /// <summary>
    /// 删除一个 AssetBundle
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool DelAssetBundleInfo(int id) 
    {
        if (AssetBundleList.ContainsKey(id))
        {
            S_AssetBundleInfo info = AssetBundleList[id];
            // Unload(true) also destroys objects already loaded from the bundle, so anything still
            // showing them loses its assets.
            if (info.ab_0)
                info.ab_0.Unload(true);
            if (info.ab_1)
                info.ab_1.Unload(true);
            AssetBundleList.Remove(id);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 清除所有 AssetBundle
    /// </summary>
    public void ClearAllAssetBundle(bool isFouce = false) 
    {
        // The keys are copied first because removing entries while enumerating the dictionary's
        // own Keys would throw.
        List<int> keyList = new List<int>(AssetBundleList.Keys);
        for (int i = 0; i < keyList.Count; i++)
        {
            if (!isFouce)
            {
                // Without force, an id GameData.IsUsed reports as in use is kept together with
                // both of its bundles.
                if (!GameData.IsUsed(keyList[i]))
                {
                    S_AssetBundleInfo info = AssetBundleList[keyList[i]];
                    if (info.ab_0)
                        info.ab_0.Unload(true);
                    if (info.ab_1)
                        info.ab_1.Unload(true);
                    AssetBundleList.Remove(keyList[i]);
                }
            }
            else
            {
                S_AssetBundleInfo info = AssetBundleList[keyList[i]];
                if (info.ab_0)
                    info.ab_0.Unload(true);
                if (info.ab_1)
                    info.ab_1.Unload(true);
                AssetBundleList.Remove(keyList[i]);
            }
        }
    }

    void OnDisable() 
    {
        // Disabling the component unloads every bundle, whatever IsUsed reports.
        GetInit().ClearAllAssetBundle(true);
    }

}
