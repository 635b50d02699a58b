/*
 * Runs one patch update as a coroutine. It builds the patch file name and URL from the version,
 * then takes the bytes into mPatchFileCtx from a local copy or a download. It then runs the
 * comparator, parser, executor and a finish notifier in that order. Every stage reads and writes
 * this object's public fields, so the order is fixed: mPatchFileCtx must be filled before the
 * comparator, and the parser sets mPatchFileFormat and mContentFilePos for the executor. Update
 * hands the monitor to the current stage each frame, and Dispose releases the downloader and the
 * loaded bytes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;


public class Dispatcher : MonoBehaviour 
{
	public string mPatchFileName = string.Empty;
	public string mPatchFileURL = string.Empty;
	public string mPatchFileCheckSum = string.Empty;

	private Foundation.IMonitor mMonitor = null;
	private Foundation.IGComponent mDoingComponent = null;

	private List<Foundation.IGComponent> mComponents = null;
	private Foundation.IGComponent mDownLoadComponent = null;


	public byte[] mPatchFileCtx = null;
    public PatchFileFormat mPatchFileFormat = null;
    public long mContentFilePos = 0;

    public IEnumerator StartUpdate(string version, string url, string checksum, Foundation.IGComponent downloader, Foundation.IGComponent comparator, Foundation.IGComponent parser, Foundation.IGComponent executor, Foundation.IMonitor monitor)
    {
		//安全检查
		if((downloader == null) || (comparator == null) || (parser == null) || (executor == null) || (monitor == null))
		{
			yield break;
		}

        mMonitor = monitor;
        // For version "1.2" this gives "1.2-android.patch"; the finder looks for this same name in
        // local storage.
        mPatchFileName = string.Format("{0}-android.{1}", version, "patch");
        mPatchFileURL = string.Format("http://{0}/asset/android/{1}", url, mPatchFileName);
		DebugLogManager.Log("下载地址:" + mPatchFileURL);
		// Lowercased because Utils.CalcMD5FromMemory returns lowercase hex and the comparator uses
		// an exact string compare.
		mPatchFileCheckSum = checksum.ToLower();

		//构建更新组件集合
		mComponents = new List<Foundation.IGComponent>();
		mComponents.Add(comparator);
		mComponents.Add(parser);
		mComponents.Add(executor);
		mComponents.Add(new PatchFileFinishNotifier());

		//执行文件查找
		Foundation.IGComponent finder = new PatchFileFinder();
		yield return StartCoroutine(finder.Enable(this));
		// Only NOTFOUND leads to a download; when the file exists, the finder has already put its
		// bytes in mPatchFileCtx.
		if (finder.GetError() == Foundation.EErrorCode.EERROR_CODE_FILEFINDER_NOTFOUND)
		{
			//版本文件没有，需要下载
			finder = null;
			
			//下载流程
			StartCoroutine(downloader.Enable(this));
			mDoingComponent		= downloader;
			// Kept apart from mDoingComponent so Dispose can still release the WWW;
			// mDoingComponent lets Update report download progress.
			mDownLoadComponent  = downloader;

			// StartCoroutine runs Enable up to its first yield, so the WWW exists before this wait
			// starts. A failed download leaves mPatchFileCtx null, and the comparator then reports
			// EERROR_CODE_DOWNLOADER_FAILED.
			yield return StartCoroutine((downloader as Foundation.INetModule).WaitingForDownloadComplete(this));
			//下载未发生错误，组件继续运作
		}
		
		
		for (int i = 0; i < mComponents.Count; ++i)
		{
			this.mDoingComponent = mComponents[i];
            
			yield return StartCoroutine(mComponents[i].Enable(this));
			if (mComponents[i].IsError())
			{
				//发生错误，退出流程						
				DebugLogManager.LogError("更新发生错误" + mComponents[i].GetError().ToString());
				
				// The throw ends this coroutine, so the later stages never run and mDoingComponent
				// stays on the failed stage, which Update keeps monitoring until Dispose.
				throw new UnityException("更新发生错误" + mComponents[i].GetError().ToString());
			}
			mComponents[i].Disable();			
		}
				
		mDoingComponent = null;
    }
	
	public void Dispose()
	{			
        mMonitor = null;
		mDoingComponent = null;		
		if(mDownLoadComponent	!= null)
		{
			mDownLoadComponent.Disable();
			mDownLoadComponent = null;
		}

		mComponents.Clear();

		mPatchFileCtx = null;
        
        Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}


	void Update ()
    {
		if (mMonitor == null) 
		{
			return;
		}
		
		//监视并通知当前组件
		if (mDoingComponent == null) 
		{
			return;
		}
		mDoingComponent.Monitor(this, mMonitor);
	}

    // Use this for initialization
    void Start()
    {

    }

}
