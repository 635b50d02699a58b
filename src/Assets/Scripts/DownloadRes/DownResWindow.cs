/*
 * A window that lists downloadable resource packs as DownResInfo rows in a table. On the first
 * Open it fetches two fixed list files and one file per level range, saves each to persistent
 * storage and creates a row for it; later opens just start the named row. After the first open it
 * checks reachability every second. On mobile data it pauses all rows and asks whether to
 * continue, unless isForce is set. Rows call back through the static instance when they remove
 * themselves, and a level name passed to the first Open is started after such a removal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DownResWindow : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; GetInit returns null until an instance has woken.
	/// </summary>
	private static DownResWindow pInit = null;

	public UIButton CloseBtn;

	public GameObject Obj;

	public Transform BtnParent;

	public UITable curTable;

	public GameObject InfoObj;

	public UILabel TipsLab;

	/// <summary>
	/// Once true, CheckNet no longer pauses rows or prompts. Both prompt answers set it, and so
	/// does a row's own confirm.
	/// </summary>
	public bool isForce;

	/// <summary>
	/// Rows keyed by list name; AddLevelInfo keeps the first row added for a name.
	/// </summary>
	private Dictionary<string, DownResInfo> LevelInfoList = new Dictionary<string, DownResInfo>();

	private string downTxtUrl = "http://downloads.example/mm_loyal_ext/DownList/";

	private bool isCheckNet;

	private bool isInit;

	/// <summary>
	/// Level name from the first Open, kept so LateStart can start that row after a row deletes
	/// itself.
	/// </summary>
	private string tempName = string.Empty;

	private void Awake()
	{
		pInit = this;
	}

	public static DownResWindow GetInit()
	{
		return pInit;
	}

	private void Start()
	{
		if (Application.isEditor)
		{
			downTxtUrl = "http://192.168.10.34/mm_loyal_ext/DownList/";
		}
		CloseBtn.SetClickEvent(CloseEvent);
	}

	/// <summary>
	/// The two fixed lists are downloaded every time, and a failed fetch creates no row for them.
	/// Level-range lists are fetched only when missing on disk, and a failed fetch skips that
	/// range.
	/// </summary>
	private IEnumerator IE_GetTxt(string levelName = "")
	{
		tempName = levelName;
		string name = "choujiang";
		string pathName = Application.persistentDataPath + "/" + name + ".txt";
		WWW www = new WWW(downTxtUrl + name + ".txt");
		yield return www;
		if (www.error == null)
		{
			File.WriteAllBytes(pathName, www.bytes);
			if (www.assetBundle != null)
			{
				www.assetBundle.Unload(true);
			}
			GameObject obj = UnityEngine.Object.Instantiate(InfoObj) as GameObject;
			obj.transform.parent = curTable.transform;
			obj.transform.localScale = Vector3.one;
			DownResInfo info = obj.GetComponent<DownResInfo>();
			info.isAutoDelete = false;
			info.StrName = name;
			info.resID = 1000;
			AddLevelInfo(name, info);
		}
		name = "huodong";
		pathName = Application.persistentDataPath + "/" + name + ".txt";
		www = new WWW(downTxtUrl + name + ".txt");
		yield return www;
		if (www.error == null)
		{
			File.WriteAllBytes(pathName, www.bytes);
			if (www.assetBundle != null)
			{
				www.assetBundle.Unload(true);
			}
			GameObject obj2 = UnityEngine.Object.Instantiate(InfoObj) as GameObject;
			obj2.transform.parent = curTable.transform;
			obj2.transform.localScale = Vector3.one;
			DownResInfo info2 = obj2.GetComponent<DownResInfo>();
			info2.isAutoDelete = false;
			info2.StrName = name;
			info2.resID = 1001;
			AddLevelInfo(name, info2);
		}
		// Loops from 2 to mMaxMap - 1; for example, i = 2 gives the name "21~30" and resID 1002.
		int maxPoint = Singleton<MapHelper>.InStance().mMaxMap;
		for (int i = 2; i < maxPoint; i++)
		{
			name = i * 10 + 1 + "~" + ((i + 1) * 10 + 1 - 1);
			pathName = Application.persistentDataPath + "/" + name + ".txt";
			// A list already on disk gets a row without any network request.
			if (!File.Exists(pathName))
			{
				www = new WWW(downTxtUrl + name + ".txt");
				yield return www;
				if (www.error != null)
				{
					continue;
				}
				File.WriteAllBytes(pathName, www.bytes);
				if (www.assetBundle != null)
				{
					www.assetBundle.Unload(true);
				}
				GameObject obj3 = UnityEngine.Object.Instantiate(InfoObj) as GameObject;
				obj3.transform.parent = curTable.transform;
				obj3.transform.localScale = Vector3.one;
				DownResInfo info3 = obj3.GetComponent<DownResInfo>();
				info3.isAutoDelete = true;
				info3.StrName = name;
				info3.resID = i + 1000;
				AddLevelInfo(name, info3);
				continue;
			}
			GameObject obj4 = UnityEngine.Object.Instantiate(InfoObj) as GameObject;
			obj4.transform.parent = curTable.transform;
			obj4.transform.localScale = Vector3.one;
			DownResInfo info4 = obj4.GetComponent<DownResInfo>();
			info4.isAutoDelete = true;
			info4.StrName = name;
			info4.resID = i + 1000;
			AddLevelInfo(name, info4);
		}
		// Lays out the table once every row has been added.
		UpdateTable();
	}

	private void CheckNet()
	{
		if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			TipsLab.color = Color.green;
			TipsLab.text = "您现在处于WIFI环境，可以放心下载哦~";
			return;
		}
		TipsLab.color = Color.red;
		TipsLab.text = "您现在处于运营商流量环境，下载需要消耗流量哦~";
		// Without isForce all rows are paused and the user is asked. Confirm resumes paused rows,
		// cancel stops them, and both set isForce, which ends further prompts.
		if (!isForce)
		{
			// Copies the rows so the loop works on a fixed snapshot of the dictionary.
			List<DownResInfo> list = new List<DownResInfo>(LevelInfoList.Values);
			for (int i = 0; i < list.Count; i++)
			{
				list[i].PauseDownload();
			}
			CueWindow.GetInit().Open("您现在处于运营商流量环境，下载需要消耗流量,是否需继续下载？", E_CueType.TwoButton, DownEvent, CancelDownEvent);
		}
	}

	private void DownEvent()
	{
		isForce = true;
		List<DownResInfo> list = new List<DownResInfo>(LevelInfoList.Values);
		for (int i = 0; i < list.Count; i++)
		{
			list[i].ReStartDownload();
		}
	}

	private void CancelDownEvent()
	{
		isForce = true;
		List<DownResInfo> list = new List<DownResInfo>(LevelInfoList.Values);
		for (int i = 0; i < list.Count; i++)
		{
			list[i].StopDownload();
		}
	}

	public void Open(string levelName = "")
	{
		// Slides the panel into place; when the tween finishes it calls UpdateTable on this
		// object.
		iTween.MoveTo(Obj, iTween.Hash("position", Vector3.zero, "easetype", iTween.EaseType.spring, "time", 0.5f, "islocal", true, "oncomplete", "UpdateTable", "oncompletetarget", base.gameObject));
		if (!isInit)
		{
			isInit = true;
			// The first open builds the rows; later opens start the named row directly.
			StartCoroutine("IE_GetTxt", levelName);
		}
		else
		{
			StartDownLoad(levelName);
		}
		if (!isCheckNet)
		{
			// Starts the one-second network check on the first open only; closing the window does
			// not stop it.
			InvokeRepeating("CheckNet", 1f, 1f);
			isCheckNet = true;
		}
	}

	public void AddLevelInfo(string name, DownResInfo info)
	{
		if (!LevelInfoList.ContainsKey(name))
		{
			LevelInfoList.Add(name, info);
		}
	}

	/// <summary>
	/// Called by a row that completed with isAutoDelete. The half-second delay lets the Destroy
	/// take effect before the table is laid out again.
	/// </summary>
	public void DeleteLevelInfo(string name)
	{
		LevelInfoList.Remove(name);
		Invoke("UpdateTable", 0.5f);
		if (tempName != string.Empty)
		{
			Invoke("LateStart", 0.5f);
		}
	}

	public void StartDownLoad(string name)
	{
		if (LevelInfoList.ContainsKey(name))
		{
			LevelInfoList[name].StartDownload();
		}
	}

	/// <summary>
	/// Starts the row named in the first Open, then clears the name so this runs only once.
	/// </summary>
	private void LateStart()
	{
		StartDownLoad(tempName);
		tempName = string.Empty;
	}

	public void UpdateTable()
	{
		if ((bool)curTable)
		{
			curTable.Reposition();
		}
	}

	private void CloseEvent(object obj)
	{
		// Slides the panel off to x = -1000; downloads and the network check keep running.
		iTween.MoveTo(Obj, iTween.Hash("position", new Vector3(-1000f, 0f, 0f), "easetype", iTween.EaseType.spring, "time", 0.5f, "islocal", true));
	}
}
