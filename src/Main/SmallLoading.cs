/*
 * Singleton loading overlay with a small mask and a full blocking mask. Open shows one of them
 * and, when given a positive time, starts a timer that closes both. pInit is set in Awake, so
 * GetInit returns null until this object has awoken.
 */
using UnityEngine;
using System.Collections;

public class SmallLoading : MonoBehaviour {
	/// <summary>
	/// 遮罩层
	/// </summary>
	public GameObject NetLoadingObj;
	/// <summary>
	/// 同步等待阻塞遮罩
	/// </summary>
	public GameObject FullLoadingObj;
	
	private static SmallLoading pInit = null;
	
	void Awake()
	{
		pInit = this;
	}
	
	public static SmallLoading GetInit()
	{
		return pInit;
	}
	
	public void Open(float liveTime = 0, bool isFull = true)
	{
		if(isFull){
			if(DownloadManager.GetInit() != null) {
				// Opening the full mask also clears all downloaded textures, but only when a
				// DownloadManager exists.
				DownloadManager.GetInit().ClearAllTexture();
			}
			FullLoadingObj.SetActive(true);
		} else {
			NetLoadingObj.SetActive(true);
		}
		
		if (liveTime > 0.001f)
		{
			StartCoroutine("LoadingRun",liveTime);
		}
	}
	
	public void Close(E_CloseType type = E_CloseType.All)
	{
		//停止协程
		switch(type)
		{
		// Closing only the small mask leaves any running timer alive, so the timer can still close
		// the full mask later.
		case E_CloseType.Small:
			NetLoadingObj.SetActive(false);
			Debug.Log("关闭遮罩小");
			break;
		case E_CloseType.Full:
			StopCoroutine("LoadingRun");
			FullLoadingObj.SetActive(false);
			Debug.Log("关闭遮罩大");
			break;
		default:
			StopCoroutine("LoadingRun");
			NetLoadingObj.SetActive(false);
			FullLoadingObj.SetActive(false);
			Debug.Log("关闭遮罩全部");
			break;
		}
	}

	IEnumerator LoadingRun(float liveTime)
	{
		yield return new WaitForSeconds(liveTime);
		Close(E_CloseType.All);
	}
}
