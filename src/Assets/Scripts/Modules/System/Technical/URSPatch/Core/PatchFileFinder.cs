/*
 * Looks for an already downloaded patch file with the expected name in
 * Application.persistentDataPath. If it is found, the file is loaded into the dispatcher so no
 * download is needed.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;

//查找本地已有的补丁包
public class PatchFileFinder : Foundation.IGComponent
{


	public PatchFileFinder()
	{
	}

 
	public Foundation.EComponentType Type()
	{
		return Foundation.EComponentType.ECOMPONENT_TYPE_FILEFINDER;
	}
	
	public bool IsError()
	{
		// Always false; the outcome is read through GetError, where FILEFINDER_FIND and
		// FILEFINDER_NOTFOUND are both normal results.
		return false;
	}

	public Foundation.EErrorCode GetError()
	{
		return this.error;
	}
	

	public IEnumerator Enable(Dispatcher disp)
	{
		string datapath = string.Empty;
		datapath = Application.persistentDataPath + "/" + disp.mPatchFileName;

		if (File.Exists(datapath))
		{
			Debug.Log("Find patch:" + datapath);
            error = Foundation.EErrorCode.EERROR_CODE_FILEFINDER_FIND;
			disp.mPatchFileCtx = File.ReadAllBytes(datapath);
		}
		else
		{
			Debug.Log("Can't Find Patch File at:" + datapath);

            error = Foundation.EErrorCode.EERROR_CODE_FILEFINDER_NOTFOUND;
		}

		yield return null;
	}

	public void Disable()
	{
		
	}
		
	public void Monitor(Dispatcher disp, Foundation.IMonitor notify)
	{
	}
		
	

	
	
	private Foundation.EErrorCode error;

}
