/*
 * Fetches the patch file with Unity's WWW in two coroutines. Enable starts the request, and
 * WaitingForDownloadComplete polls it each frame, keeps progress for Monitor and copies the
 * received bytes into the dispatcher.
 */
using System;
using System.Collections;
using UnityEngine;


public class PatchFileDownloader : Foundation.IGComponent, Foundation.INetModule
{
	public PatchFileDownloader()
	{
	}

	public Foundation.EComponentType Type()
	{
		return Foundation.EComponentType.ECOMPONENT_TYPE_DOWNLOADER;
	}

	public bool IsError()
	{
		return !(error == Foundation.EErrorCode.EERROR_CODE_OK);
	}

	public Foundation.EErrorCode GetError()
	{
		return error;
	}

	public IEnumerator Enable(Dispatcher disp)
	{
        try
        {
            this.www = new WWW(disp.mPatchFileURL);
        }
        catch (Exception x)
        {
            Debug.Log("MemoryErr_" + x.ToString());

        }

        yield return null;
	}

	public IEnumerator WaitingForDownloadComplete(Dispatcher disp)
    {
        while (!this.www.isDone)
        {
            // Scaled to 0–1000; for example, progress 0.42 becomes 420.
            this.progress = Convert.ToInt32(this.www.progress * 1000.0f);
            yield return null;
        }
        if (this.www.error != null)
        {
            this.error = Foundation.EErrorCode.EERROR_CODE_DOWNLOADER_FAILED;
            // Returns without setting mPatchFileCtx, which keeps its earlier value.
            yield break;
        }
         
        yield return null;
        // Cloned so the bytes outlive www, which Disable disposes.
        disp.mPatchFileCtx = (byte[])this.www.bytes.Clone();

    }

	public void Disable()
	{
        try
        {
            this.www.Dispose();
        }
        catch (Exception x)
        {
            Debug.Log(x.ToString());
        }
        this.www = null;
	}
	
	public void Monitor(Dispatcher disp, Foundation.IMonitor notify)
	{
		// After Disable has set www to null, no more status is sent.
		if (www == null)
			return;

		notify.NotifyStatus(Type(), error, progress);
	}
	

	
	
	private WWW www = null;
	private int progress = 0;
	
	private Foundation.EErrorCode error;

}
