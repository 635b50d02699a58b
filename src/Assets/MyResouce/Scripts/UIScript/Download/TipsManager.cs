/*
 * Keeps one tip list alive for both the download and the loading scene. The first TipsManager to
 * wake becomes the shared instance and survives scene loads, and any later copy destroys its own
 * GameObject. GetTip picks one random entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipsManager : MonoBehaviour
{
    public List<string> m_TipList = new List<string>();     //加载时显示的提示

    private static TipsManager pInit = null;

    private void Awake()
    {
        //下载场景和加载场景共用
        if (GetInit() == null)
        {
            pInit = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public static TipsManager GetInit()
    {
        return pInit;
    }

    //随机取一条提示
    public string GetTip()
    {
        if (m_TipList.Count == 0)
        {
            return string.Empty;
        }
        // The int overload of Random.Range never returns the upper bound, so with 3 tips the index
        // is 0, 1 or 2.
        return m_TipList[Random.Range(0, m_TipList.Count)];
    }
}
