/*
 * Loads and shows the map and background for the player's current map number. ChangeLevel resets
 * the scroll position and starts two coroutines. These download the "level-N" and "bg-N" asset
 * bundles and instantiate each bundle's main asset. The map instance is parented under m_PosObj,
 * so moving m_PosObj scrolls it, while Update places the background at a tenth of m_PosObj's
 * position. DeleteLevel destroys both instances and asks Unity to free unused assets. The loaders,
 * DeleteLevel, Update and RefreshBox all share m_Map_Obj and m_BG_Obj.
 */
using System;
using System.Collections;
using UnityEngine;

public class MissionMapWindow : MonoBehaviour
{
    public GameObject m_Drag_Obj;
    //-------------------------------
    public GameObject m_PosObj;
    //-------------------------------
    private GameObject m_Map_Obj;
    //-------------------------------
    private GameObject m_BG_Obj;
    //-------------------------------
    private void Start()
    {
    }
    //-------------------------------
    public void OpenDragObj()
    {
        m_Drag_Obj.SetActive(true);
    }
    //-------------------------------
    public void CloseDragObj()
    {
        m_Drag_Obj.SetActive(false);
    }
    //-------------------------------
    private void Update()
    {
        Vector3 posTemp = m_PosObj.transform.position;
        // Example: m_PosObj at (20, -6, 0) puts the background at (2, -0.6, 0).
        posTemp *= 0.1f;

        // m_BG_Obj is null until Load_BG finishes and again after DeleteLevel.
        if (null != m_BG_Obj)
        {
            m_BG_Obj.transform.position = posTemp;
        }
    }
    //-------------------------------
    private void ChangeLevel()
    {
        m_PosObj.transform.position = Vector3.zero;
        // The zero destinations go to this GameObject's other components, matching the position
        // reset on the line above.
        SendMessage("SetDest_X", 0.0f, SendMessageOptions.DontRequireReceiver);
        SendMessage("SetDest_Y", 0.0f, SendMessageOptions.DontRequireReceiver);
        // Both downloads start in the same frame and run independently, so either may finish
        // first.
        StartCoroutine(Load_Level());
        StartCoroutine(Load_BG());
    }
    //-------------------------------
    private void DeleteLevel()
    {
        m_PosObj.transform.position = Vector3.zero;
        SendMessage("SetDest_X", 0.0f, SendMessageOptions.DontRequireReceiver);
        SendMessage("SetDest_Y", 0.0f, SendMessageOptions.DontRequireReceiver);

        if (null != m_Map_Obj)
        {
            GameObject.Destroy(m_Map_Obj);
            m_Map_Obj = null;
        }

        if (null != m_BG_Obj)
        {
            GameObject.Destroy(m_BG_Obj);
            m_BG_Obj = null;
        }

        // Unused assets are unloaded after both instances are destroyed, so the old map's assets
        // are no longer referenced, and a garbage collection follows.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    //---------------------------
    private IEnumerator Load_Level()
    {
        WWW www = null;
        try
        {
            // Example: nMap 3 requests the bundle named "level-3", with its location resolved by
            // DownloadManager.
            www = new WWW(GetPath(string.Format("level-{0}", Singleton<PlayerHelper>.InStance().nMap)));
        }
        catch (System.Exception e)
        {
            Debug.Log("MemoryErr_" + e.ToString());
        }
        // If the WWW constructor threw, www stays null, and the next block's access to it throws
        // and is logged by its catch.
        yield return www;

        try
        {
            // The old map is destroyed only after the download completes, so it stays on screen
            // while the new one loads.
            if (null != m_Map_Obj)
            {
                GameObject.Destroy(m_Map_Obj);
                m_Map_Obj = null;
            }

            if (www.error == null && null != www.assetBundle)
            {
                var mapPrefab = www.assetBundle.mainAsset;
                if (null != mapPrefab)
                {
                    m_Map_Obj = GameObject.Instantiate(mapPrefab) as GameObject;
                    m_Map_Obj.transform.parent = m_PosObj.transform;
                    m_Map_Obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                }
                // Unload(false) releases the bundle while keeping the objects already instantiated
                // from it.
                www.assetBundle.Unload(false);
            }
            else
            {
                Debug.Log(string.Format("Load Error {0}", www.error));
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("MemoryErr_" + e.ToString());
        }
    }
    //---------------------------
    private IEnumerator Load_BG()
    {
        WWW www = null;
        try
        {
            www = new WWW(GetPath(string.Format("bg-{0}", Singleton<PlayerHelper>.InStance().nMap)));
        }
        catch (System.Exception e)
        {
            Debug.Log("MemoryErr_" + e.ToString());
        }
        yield return www;

        try
        {
            if (null != m_BG_Obj)
            {
                GameObject.Destroy(m_BG_Obj);
                m_BG_Obj = null;
            }

            if (www.error == null && null != www.assetBundle)
            {
                var bgPrefab = www.assetBundle.mainAsset;
                if (null != bgPrefab)
                {
                    m_BG_Obj = GameObject.Instantiate(bgPrefab) as GameObject;
                    // The background is parented to this window rather than m_PosObj, so only
                    // Update moves it.
                    m_BG_Obj.transform.parent = transform;
                    m_BG_Obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                }
                www.assetBundle.Unload(false);
            }
            else
            {
                Debug.Log(string.Format("Load Error {0}", www.error));
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("MemoryErr_" + e.ToString());
        }
    }

    private string GetPath(string strName)
    {
        return DownloadManager.GetInit().GetPath(strName);
    }

    public void RefreshBox()
    {
        if (null != m_Map_Obj)
        {
            // The map prefab's root must carry a Map_Ctrl component.
            m_Map_Obj.GetComponent<Map_Ctrl>().RefreshBox();
        }
    }


}
