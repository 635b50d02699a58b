/*
 * Reads the patch layout from mPatchFileCtx: a 4-byte length, that many bytes of serialized
 * header, then the packed file contents. It stores the header and the content start in the
 * dispatcher for the executor, and checks each file's MD5 before anything is written.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;


//解析补丁包信息

public class PatchFileParser : Foundation.IGComponent
{
	public PatchFileParser()
	{
	}
	

	public Foundation.EComponentType Type()
	{
		return Foundation.EComponentType.ECOMPONENT_TYPE_PATCHPARSER;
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
		yield return null;

        Debug.Log("开始分析文件结构");

		MemoryStream ms = new MemoryStream(disp.mPatchFileCtx);
		BinaryReader br = new BinaryReader(ms);

        int length = br.ReadInt32();
        byte[] tmp = new byte[length];
        br.Read(tmp, 0, length);
        // The position after the 4-byte length and the header; a 300-byte header puts the content
        // at 304.
        disp.mContentFilePos = br.BaseStream.Position; 
        DebugLogManager.Log("数据所在偏移量:" + disp.mContentFilePos);
        disp.mPatchFileFormat = PatchFileFormat.DeSerialize(tmp);
        tmp = null;

        for (int i = 0; i < disp.mPatchFileFormat.files.Count; ++i)
        {
            tmp = new byte[disp.mPatchFileFormat.files[i].length];
            // Payloads are read back to back in list order, not by offset. This check therefore
            // matches the executor's offset reads only when each offset equals the summed lengths
            // of the entries before it; lengths 100 and 50 need offsets 0 and 100.
            br.Read(tmp, 0, disp.mPatchFileFormat.files[i].length);

            string md5 = Utils.CalcMD5FromMemory(tmp);
            tmp = null;
            if (md5 != disp.mPatchFileFormat.files[i].md5)
            {
                Debug.LogError("文件" + disp.mPatchFileFormat.files[i].name + "的MD5不匹配, 应为:" +
                    disp.mPatchFileFormat.files[i].md5 + " 实际为:" + md5);
                error = Foundation.EErrorCode.EERROR_CODE_PARSER_FILE_CHECKSUM_FAILED;
                // Stops at the first mismatch; the dispatcher then throws, and the executor never
                // runs.
                break;
            }
            else
            {
                DebugLogManager.Log("文件:" + disp.mPatchFileFormat.files[i].name + "MD5值校验成功 " + md5);
            }
            
        }
        br.Close();
		ms.Close();
	}
		
			
	public void Disable()
	{
		
	}
		
	public void Monitor(Dispatcher disp, Foundation.IMonitor notify)
	{
		notify.NotifyStatus(Type(), error, 0);
	}
	


	
	
	private Foundation.EErrorCode error;	
	
}
