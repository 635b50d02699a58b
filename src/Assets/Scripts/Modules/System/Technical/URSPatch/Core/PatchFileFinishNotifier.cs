/*
 * Last stage of the pipeline; it does no work and only reports ECOMPONENT_TYPE_FINISH with an OK
 * code while the dispatcher monitors it.
 */
using System;
using System.Collections;

//完成通知模块
public class PatchFileFinishNotifier : Foundation.IGComponent
{
	public PatchFileFinishNotifier()
	{
	}
	

	public Foundation.EComponentType Type()
	{
		return Foundation.EComponentType.ECOMPONENT_TYPE_FINISH;
	}
	
	public IEnumerator Enable(Dispatcher disp)
	{
		// The one-frame wait keeps this the dispatcher's current stage for a frame, so Update can
		// report completion.
		yield return null;
	}

	public bool IsError()
	{
		return false;
	}

	public Foundation.EErrorCode GetError()
	{
		return Foundation.EErrorCode.EERROR_CODE_OK;
	}

	public void Disable()
	{
	}

	public void Monitor(Dispatcher disp, Foundation.IMonitor notify)
	{
		if (notify != null)
		{
			notify.NotifyStatus(Type(), Foundation.EErrorCode.EERROR_CODE_OK, 0);
		}
	}
}
