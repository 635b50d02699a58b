/*
 * Loads asset bundles for game objects, icon textures and offset text data. It caches loaded
 * bundles by name or icon id and merges requests for the same key that arrive at the same time. A
 * load call answers at once from the cache; otherwise it starts a coroutine if none is running for
 * that key, or else queues the callback in a per-key list that the coroutine drains when done.
 * Paths prefer a downloaded copy in persistent storage over the streaming assets copy. Cached
 * bundles stay loaded until an unload or clear method runs, and OnDisable clears both caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DownloadManager : MonoBehaviour
{
	private static DownloadManager pInit = null;

	/// <summary>
	/// Loaded game-object bundles by name; the in-flight names and queued callbacks follow.
	/// </summary>
	private Dictionary<string, AssetBundle> AssetBundleList = new Dictionary<string, AssetBundle>();

	private List<string> curObjID = new List<string>();

	private Dictionary<string, List<Action<GameObject>>> ObjAcDict = new Dictionary<string, List<Action<GameObject>>>();

	/// <summary>
	/// Loaded icon bundles by icon id; the in-flight ids and queued callbacks follow.
	/// </summary>
	private Dictionary<int, AssetBundle> TextureList = new Dictionary<int, AssetBundle>();

	private List<int> curLoadingID = new List<int>();

	private Dictionary<int, List<Action<Texture>>> AcDict = new Dictionary<int, List<Action<Texture>>>();

	/// <summary>
	/// Creates a new GameObject holding the manager the first time it is needed.
	/// </summary>
	public static DownloadManager GetInit()
	{
		if (pInit == null)
		{
			GameObject gameObject = new GameObject("DownloadManager");
			pInit = gameObject.AddComponent<DownloadManager>();
		}
		return pInit;
	}

	public string GetPath(string strName)
	{
		string text = string.Empty;
		string path = Application.persistentDataPath + "/" + strName + ".unity3d";
		if (Application.isEditor)
		{
			if (File.Exists(path))
			{
				text = "file:///" + Application.persistentDataPath + "/" + strName + ".unity3d";
			}
			else
			{
				text = "file://" + Application.streamingAssetsPath + "/Res/" + strName + ".unity3d";
			}
		}
		else if (File.Exists(path))
		{
			text = "file://" + Application.persistentDataPath + "/" + strName + ".unity3d";
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			text = Application.streamingAssetsPath + "/Res/" + strName + ".unity3d";
		}
		else
		{
			text = "file://" + Application.streamingAssetsPath + "/Res/" + strName + ".unity3d";
		}
		return text;
	}

	public string GetIconPath(int iconID) // icon路径
	{
		string empty = string.Empty;
		string text = string.Empty;
		// Splits the id: for example, 3025 gives part 3 and number 25.
		AttireTle.EAvtPart eAvtPart = (AttireTle.EAvtPart)(iconID / 1000); //删除后的3位；
		int num = iconID % 1000; //取出后3位；
		switch (eAvtPart)
		{
		case AttireTle.EAvtPart.HAIRBACK:
			text = string.Format("material-{0}", num);
			break;
		case AttireTle.EAvtPart.OVERCOAT:
			text = string.Format("coat-{0}", num);
			break;
		case AttireTle.EAvtPart.CLOTH:
			text = string.Format("up-dress-{0}", num);
			break;
		case AttireTle.EAvtPart.PANTS:
			text = string.Format("down-dress-{0}", num);
			break;
		case AttireTle.EAvtPart.DRESS:
			text = string.Format("one-piece-dress-{0}", num);
			break;
		case AttireTle.EAvtPart.HAIRFRONT:
			text = string.Format("hair-{0}", num);
			break;
		case AttireTle.EAvtPart.SOCKS:
			text = string.Format("stocking-{0}", num);
			break;
		case AttireTle.EAvtPart.SHOOES:
			text = string.Format("shoes-{0}", num);
			break;
		case AttireTle.EAvtPart.HEADDRESS:
			text = string.Format("deck-head-{0}", num);
			break;
		case AttireTle.EAvtPart.NECKLACE:
			text = string.Format("deck-neck-{0}", num);
			break;
		case AttireTle.EAvtPart.EARRINGS:
			text = string.Format("deck-ear-{0}", num);
			break;
		case AttireTle.EAvtPart.BRACELET:
			text = string.Format("deck-hand-{0}", num);
			break;
		case AttireTle.EAvtPart.WAISTDEC:
			text = string.Format("deck-middle-{0}", num);
			break;
		case AttireTle.EAvtPart.ANKLET:
			text = string.Format("deck-leg-{0}", num);
			break;
		case AttireTle.EAvtPart.SPECIAL:
			text = string.Format("deck-other-{0}", num);
			break;
		case AttireTle.EAvtPart.BAG:
			text = string.Format("deck-bag-{0}", num);
			break;
		default:
			// Ids that match no listed part use the id minus 100000; for example, 100007 gives
			// "street-7".
			text = string.Format("street-{0}", iconID - 100000);
			break;
		}
		string path = Application.persistentDataPath + "/" + text + ".unity3d";
		if (Application.isEditor)
		{
			if (File.Exists(path))
			{
				empty = "file:///" + Application.persistentDataPath + "/" + text + ".unity3d";
			}
			else
			{
				empty = "file://" + Application.streamingAssetsPath + "/Res/" + text + ".unity3d";
			}
		}
		else if (File.Exists(path))
		{
			empty = "file://" + Application.persistentDataPath + "/" + text + ".unity3d";
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			empty = Application.streamingAssetsPath + "/Res/" + text + ".unity3d";
		}
		else
		{
			empty = "file://" + Application.streamingAssetsPath + "/Res/" + text + ".unity3d";
		}
		return empty;
	}

	public void LoadTexture(int iconID, Action<Texture> ac)
	{
		// Zero means no icon, so the callback is never called.
		if (iconID == 0)
		{
			return;
		}
		if (TextureList.ContainsKey(iconID))
		{
			ac(TextureList[iconID].mainAsset as Texture);
		}
		else if (!curLoadingID.Contains(iconID))
		{
			curLoadingID.Add(iconID);
			StartCoroutine(IELoadTexture(iconID, ac));
		}
		else if (AcDict.ContainsKey(iconID))
		{
			// A duplicate delegate is skipped, so each queued callback is called at most once per
			// load.
			if (!AcDict[iconID].Contains(ac))
			{
				AcDict[iconID].Add(ac);
			}
		}
		else
		{
			List<Action<Texture>> list = new List<Action<Texture>>();
			list.Add(ac);
			AcDict.Add(iconID, list);
		}
	}

	/// <summary>
	/// Unload(true) also destroys textures already handed out from this bundle.
	/// </summary>
	public void UnLoadTexture(int iconID)
	{
		if (TextureList.ContainsKey(iconID))
		{
			TextureList[iconID].Unload(true);
			TextureList.Remove(iconID);
		}
	}

	public void ClearAllTexture()
	{
		List<int> list = new List<int>(TextureList.Keys);
		for (int i = 0; i < list.Count; i++)
		{
			TextureList[list[i]].Unload(true);
		}
		TextureList.Clear();
	}

	private IEnumerator IELoadTexture(int iconID, Action<Texture> ac)
	{
		WWW www = null;
		try
		{
			www = new WWW(GetIconPath(iconID));
		}
		catch (Exception ex)
		{
			Debug.Log("MemoryErr_" + ex.ToString());
		}
		yield return www;
		// Removing the id before the callbacks lets a new request that comes later start a new
		// load if this one failed.
		curLoadingID.Remove(iconID);
		if (www.error == null)
		{
			try
			{
				Texture pic = www.assetBundle.mainAsset as Texture;
				ac(pic);
				// Adding to the cache makes later LoadTexture calls answer at once.
				TextureList.Add(iconID, www.assetBundle);
				if (AcDict.ContainsKey(iconID))
				{
					int j = 0;
					while (j < AcDict[iconID].Count)
					{
						AcDict[iconID][j](pic);
						j++;
					}
					// Empties the queue but keeps the key, so a later merged request reuses the
					// list.
					AcDict[iconID].Clear();
				}
			}
			catch (Exception ex2)
			{
				Debug.Log("MemoryErr_" + ex2.ToString());
			}
			yield break;
		}
		// If the bundle fails, err.png from streaming assets is loaded as a plain texture; only
		// the first caller's callback receives it.
		string strPath = string.Empty;
		if (Application.platform == RuntimePlatform.Android)
		{
			strPath = Application.streamingAssetsPath + "/err.png";
		}
		else
		{
			strPath = "file://" + Application.streamingAssetsPath + "/err.png";
		}
		try
		{
			www = new WWW(strPath);
		}
		catch (Exception ex3)
		{
			Debug.Log("MemoryErr_" + ex3.ToString());
		}
		yield return www;
		try
		{
			if (www.error == null)
			{
				Texture pic2 = www.texture;
				ac(pic2);
				try
				{
					www.Dispose();
				}
				catch (Exception ex4)
				{
					Debug.Log(ex4.ToString());
				}
			}
		}
		catch (Exception ex5)
		{
			Debug.Log("MemoryErr_" + ex5.ToString());
		}
		// Logged after any failed bundle load, whether or not the fallback image loaded.
		Debug.Log("没有找到图标__" + iconID);
	}

	public void LoadGameObject(string strName, Action<GameObject> ac)
	{
		// An empty name is ignored and the callback is never called.
		if (strName == string.Empty)
		{
			return;
		}
		if (AssetBundleList.ContainsKey(strName))
		{
			ac(AssetBundleList[strName].mainAsset as GameObject);
		}
		else if (!curObjID.Contains(strName))
		{
			curObjID.Add(strName);
			StartCoroutine(IELoadGameObject(strName, ac));
		}
		else if (ObjAcDict.ContainsKey(strName))
		{
			if (!ObjAcDict[strName].Contains(ac))
			{
				ObjAcDict[strName].Add(ac);
			}
		}
		else
		{
			List<Action<GameObject>> list = new List<Action<GameObject>>();
			list.Add(ac);
			ObjAcDict.Add(strName, list);
		}
	}

	private IEnumerator IELoadGameObject(string strName, Action<GameObject> ac)
	{
		WWW www = null;
		try
		{
			www = new WWW(GetPath(strName));
		}
		catch (Exception ex)
		{
			Debug.Log("MemoryErr_" + ex.ToString());
		}
		yield return www;
		try
		{
			curObjID.Remove(strName);
			if (www.error == null)
			{
				GameObject obj = www.assetBundle.mainAsset as GameObject;
				// The bundle is cached before the callbacks run, so a callback that calls
				// LoadGameObject again gets a cache hit.
				AssetBundleList.Add(strName, www.assetBundle);
				ac(obj);
				if (ObjAcDict.ContainsKey(strName))
				{
					int i = 0;
					while (i < ObjAcDict[strName].Count)
					{
						ObjAcDict[strName][i](obj);
						i++;
					}
					ObjAcDict[strName].Clear();
				}
			}
			else if (Application.isEditor)
			{
				Debug.LogError(www.error);
			}
			else
			{
				Debug.Log(www.error);
			}
		}
		catch (Exception ex2)
		{
			Debug.Log("MemoryErr_" + ex2.ToString());
		}
	}

	public void UnLoadObj(string name)
	{
		if (AssetBundleList.ContainsKey(name))
		{
			AssetBundleList[name].Unload(true);
			AssetBundleList.Remove(name);
		}
	}

	public void ClearAllObj()
	{
		List<string> list = new List<string>(AssetBundleList.Keys);
		for (int i = 0; i < list.Count; i++)
		{
			AssetBundleList[list[i]].Unload(true);
		}
		AssetBundleList.Clear();
	}

	/// <summary>
	/// Neither cached nor merged: each call loads the bundle again.
	/// </summary>
	public void LoadTextAsset(string strName, Action<TextAsset> ac)
	{
		StartCoroutine(IELoadTextAsset(strName, ac));
	}

	private IEnumerator IELoadTextAsset(string strName, Action<TextAsset> ac)
	{
		WWW www = null;
		try
		{
			www = new WWW(GetPath(strName));
		}
		catch (Exception ex)
		{
			Debug.Log("MemoryErr_" + ex.ToString());
		}
		yield return www;
		try
		{
			// The bundle's main object must carry an OffsetFile. Unload(false) frees the bundle
			// but keeps loaded assets, so the TextAsset passed on stays usable.
			OffsetFile of = (www.assetBundle.mainAsset as GameObject).GetComponent<OffsetFile>();
			ac(of.m_Offset_File);
			www.assetBundle.Unload(false);
		}
		catch (Exception ex2)
		{
			Debug.Log("MemoryErr_" + ex2.ToString());
		}
	}

	/// <summary>
	/// Frees every cached bundle, including the assets loaded from them, whenever this component is
	/// disabled.
	/// </summary>
	private void OnDisable()
	{
		ClearAllObj();
		ClearAllTexture();
	}
}
