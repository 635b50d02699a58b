/*
 * Writes each file listed in the parsed patch header from the in-memory patch into
 * Application.persistentDataPath, one file per frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;


//补丁执行模块
public class PatchFileExecutor : Foundation.IGComponent
{
	public PatchFileExecutor()
	{
	}

	public Foundation.EComponentType Type()
	{
		return Foundation.EComponentType.ECOMPONENT_TYPE_EXECUTOR;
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
		yield return null;

        Debug.Log("更新文件-start");
		MemoryStream ms = new MemoryStream(disp.mPatchFileCtx);		
		byte[] buffer = null;		

		string datapath = string.Empty;
		datapath = Application.persistentDataPath + "/";
		for (int i = 0; i < disp.mPatchFileFormat.files.Count; ++i)
		{
			string dstfile = datapath + disp.mPatchFileFormat.files[i].name;
			// Compares resolved full paths, so a name such as "../x" that leads outside the data
			// folder is skipped and not written.
			if (!Path.GetFullPath(dstfile).StartsWith(Path.GetFullPath(datapath), StringComparison.Ordinal))
			{
				DebugLogManager.LogError("文件:" + disp.mPatchFileFormat.files[i].name + "路径无效");
				continue;
			}

			//从内存拿数据，一次性读取
			buffer	= new byte[disp.mPatchFileFormat.files[i].length];
			// Header offsets count from the end of the header, so they are added to
			// mContentFilePos set by the parser; with content at 304 and offset 100, reading
			// starts at byte 404.
			ms.Seek(disp.mContentFilePos + disp.mPatchFileFormat.files[i].offset, SeekOrigin.Begin);
			ms.Read(buffer, 0, disp.mPatchFileFormat.files[i].length);

			// A mismatch here is logged, and the file is still written below.
			if (Utils.CalcMD5FromMemory(buffer) != disp.mPatchFileFormat.files[i].md5)
			{
				DebugLogManager.LogError("文件:" + disp.mPatchFileFormat.files[i].name + "MD5值不匹配");
			}

			if (File.Exists(dstfile))
				File.Delete(dstfile);

			// FileMode.Create does not create missing folders, so a name inside a subfolder needs
			// that folder to exist already.
			FileStream fs = File.Open(dstfile, FileMode.Create);                        
			fs.Write(buffer, 0, buffer.Length);
			fs.Flush();
			fs.Close();
			fs.Dispose();

			DebugLogManager.Log("执行更新" + i + "目标文件地址:" + dstfile);

			buffer = null;
			this.mExeFileCount++;
			yield return null;
		}

		ms.Close();
        Debug.Log("更新文件--finish");

        ms.Dispose();
	}
		
	
	public void Disable()
	{
		
	}
		
	public void Monitor(Dispatcher disp, Foundation.IMonitor notify)
	{
	}
		

	
	

	private Foundation.EErrorCode error;
	int mExeFileCount = 0;

}
