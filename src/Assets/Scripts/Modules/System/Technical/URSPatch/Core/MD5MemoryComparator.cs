/*
 * Checks the whole patch file held by the dispatcher against the expected checksum before it is
 * parsed, and reports the result through its error code.
 */
using UnityEngine;
using System.Collections;


public class MD5MemoryComparator : Foundation.IGComponent
{

	public MD5MemoryComparator()
	{
	}



	public Foundation.EComponentType Type()
	{
		return Foundation.EComponentType.ECOMPONENT_TYPE_COMPARATOR;
	}
	
	public bool IsError()
	{
		return !(error == Foundation.EErrorCode.EERROR_CODE_OK);
	}

	public Foundation.EErrorCode GetError()
	{
		return this.error;
	}
	
	public IEnumerator Enable(Dispatcher disp)
	{
		// Null bytes here mean neither the finder nor the downloader supplied the file, so this is
		// reported as a download failure.
		if (disp.mPatchFileCtx == null)
		{
			error = Foundation.EErrorCode.EERROR_CODE_DOWNLOADER_FAILED;
			yield break;
		}


		string strCalcMD5 = Utils.CalcMD5FromMemory(disp.mPatchFileCtx);
        if (strCalcMD5 != disp.mPatchFileCheckSum)
        {
            error = Foundation.EErrorCode.EERROR_CODE_COMPARATOR_PATCHFILE_CHECKSUM_FAILED;
            yield break;
        }
	}
	
	public void Disable()
	{
		
	}
		
	public void Monitor(Dispatcher disp, Foundation.IMonitor notify)
	{
		notify.NotifyStatus(Type(), error, 0);
	}
	

	
	
	/// <summary>
	/// Starts at EERROR_CODE_OK (enum value 0) and changes only on a failure in Enable.
	/// </summary>
	private Foundation.EErrorCode error;

}
