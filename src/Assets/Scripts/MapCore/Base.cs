/*
 * Holds shared UI state and a registry of windows and scene objects loaded by name from Resources.
 * GetInit returns the instance set in Awake, or finds it by the "UI" tag if asked earlier, and
 * other scripts open panels through it. GetWindow and GetScene create each object on first request
 * and return the cached one afterwards; the Delete methods destroy it so the next request loads a
 * fresh copy. The theme fields track a run through m_Theme_ID_Cache, which the theme window fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class Base : MonoBehaviour
{
    public int m_nTheme_Progress = 0;
    public int m_nTheme_Total = 0;
    public int m_nTheme_Retry = 0;
    /// <summary>
    /// Static, so it does not depend on any Base instance; the achieve event handler sets it.
    /// </summary>
    public static bool m_bNewAchieve = false;
    public static int m_nNewMissionPoint = 0;

    public List<int> m_Theme_ID_Cache = new List<int>();

    public GameObject m_Girl = null;
    public GameObject m_TouchEffect_UI = null;
    public GameObject m_Camera = null;
    static private Base pInit = null;

    /// <summary>
    /// Keyed by resource name, with one instance per name.
    /// </summary>
    private Dictionary<string, GameObject> m_All_UI_Obj = new Dictionary<string, GameObject>();
    private Dictionary<string, GameObject> m_All_Scene_Obj = new Dictionary<string, GameObject>();
   
	public static Base GetInit()
	{
		if(null == pInit)
		{
			pInit = GameObject.FindWithTag("UI").GetComponent<Base>();
		}
		return pInit;
	}
    private void Awake()
    {
        pInit = this;
    }
    public GameObject GetWindow(string strName)
    {
        if (m_All_UI_Obj.ContainsKey(strName))
        {
            return m_All_UI_Obj[strName];
        }
        else
        {
            try
            {
                Object pOri = Resources.Load(strName);
                // A missing resource returns null and caches nothing, so a later call tries the
                // load again.
                if (null == pOri)
                {
                    return null;
                }

                GameObject pObj = (GameObject)(Instantiate(pOri));
                // Windows go under the camera; scale is set back to 1 after parenting, because
                // assigning a parent keeps the world scale.
                pObj.transform.parent = m_Camera.transform;
                pObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                m_All_UI_Obj.Add(strName, pObj);
            }
            catch (System.Exception)
            {
                Debug.Log("OpenWindowErr_" + strName);
            }
            return m_All_UI_Obj[strName];
        }
    }
    public bool DeleteWindow(string strName)
    {
        if (m_All_UI_Obj.ContainsKey(strName))
        {
            Object.Destroy(m_All_UI_Obj[strName]);
            m_All_UI_Obj[strName] = null;
            m_All_UI_Obj.Remove(strName);
            return true;
        }
        return false;
    }
    public GameObject GetScene(string strName)
    {
        if (m_All_Scene_Obj.ContainsKey(strName))
        {
            return m_All_Scene_Obj[strName];
        }
        else
        {
            try
            {
                Object pOri = Resources.Load(strName);
                if (null == pOri)
                {
                    return null;
                }
                // Scene objects stay at the root, unlike windows.
                GameObject pObj = (GameObject)(Instantiate(pOri));
                m_All_Scene_Obj.Add(strName, pObj);
            }
            catch (System.Exception)
            {
                Debug.Log("GetSceneErr_" + strName);
            }
            return m_All_Scene_Obj[strName];
        }

    }
    public bool DeleteScene(string strName)
    {
        if (m_All_Scene_Obj.ContainsKey(strName))
        {
            Object.Destroy(m_All_Scene_Obj[strName]);
            m_All_Scene_Obj[strName] = null;
            m_All_Scene_Obj.Remove(strName);
            return true;
        }
        return false;
    }
	private void ChangeLevel()
	{
		//更改地图级别
		GameData.Dispose_MissionData();
		
		// Mission data is disposed before the world map is reset and the mission map is shown and
		// told to change level.
		GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("ResetMapInfo",SendMessageOptions.DontRequireReceiver);
		GetInit().GetWindow("Panel-MissionMapWindow").SetActive(true);
		GetInit().GetWindow("Panel-MissionMapWindow").SendMessage("ChangeLevel",SendMessageOptions.DontRequireReceiver);
	}
    private void OpenDownResWindow()
    {
        DownResWindow.GetInit().Open(string.Empty);
    }
	private void DeleteLevel()
	{
		// DeleteLevel is sent before the mission map window is hidden.
		GetInit().GetWindow("Panel-MissionMapWindow").SendMessage("DeleteLevel",SendMessageOptions.DontRequireReceiver);
		GetInit().GetWindow("Panel-MissionMapWindow").SetActive(false);
	}

    public static void RegisterAllAction()
    {
        // The handler is static, so it needs no Base instance; m_bNewAchieve only changes after
        // this registration.
        Singleton<GameEventDispatcher>.InStance().RegisterEvent(EGameActionDefine.EACTION_ACHIEVE_ACTIVE,Achieve_Active);
    }
    private static void Achieve_Active(int param, int val)
    {
        m_bNewAchieve = true;
    }
	
    private void ResetThemeProgress()
    {
        m_nTheme_Progress = 0;
        m_nTheme_Total = 0;
        // A run starts with progress 0, total 0 and 3 retries.
        m_nTheme_Retry = 3;
    }
    private void ThemeProgressAdd()
    {
        m_nTheme_Progress++;
    }
    private void TotalScore_Add(int nNum)
    {
        m_nTheme_Total += nNum;
    }
    public int GetOneTheme()
    {
        int nCurTheme = 0;
        // Progress out of range yields 0: with cache [5, 8, 2], progress 1 gives 8 and progress 3
        // gives 0.
        if (m_nTheme_Progress >= 0 && m_nTheme_Progress < m_Theme_ID_Cache.Count)
        {
            nCurTheme = m_Theme_ID_Cache[m_nTheme_Progress];
        }
        return nCurTheme;
    }
    
}
