/*
 * Sets the contract for the patch pipeline. Each stage is an IGComponent whose Enable coroutine
 * the Dispatcher runs; the Dispatcher then checks IsError or GetError and calls Disable, while
 * Update polls Monitor each frame to push status to an IMonitor.
 */
using UnityEngine;
using System.Collections;
using System;

public class Foundation 
{

    public interface IGComponent
	{
	    EComponentType Type();   
	    IEnumerator Enable(Dispatcher disp);
	    void Disable();
	    
	    bool IsError();	    
	    EErrorCode GetError();	    
	    void Monitor(Dispatcher disp, IMonitor notify);
	}


	//监视者接口
	public interface IMonitor
	{
	   void NotifyStatus(EComponentType type, EErrorCode code, int param);
	}


	//网络模块接口	
	public interface INetModule
	{
	   /// <summary>
	   /// Finishes when the download ends; the dispatcher waits on it after starting the
	   /// downloader's Enable.
	   /// </summary>
	   IEnumerator WaitingForDownloadComplete(Dispatcher disp);
	}

	public enum EComponentType
	{
	    ECOMPONENT_TYPE_FILEFINDER,		//文件查找模块
	    ECOMPONENT_TYPE_DOWNLOADER,			//下载模块
		
		//以下为patch文件处理流程的各个组件
	    ECOMPONENT_TYPE_COMPARATOR,	//补丁包合法性模块
	    ECOMPONENT_TYPE_PATCHPARSER,		//包文件管理模块
	    ECOMPONENT_TYPE_EXECUTOR,			//补丁执行模块	


        //暂未实现的模块
        ECOMPONENT_TYPE_DECRYPTION,//解密模块
        ECOMPONENT_TYPE_ENCRYPTION,//加密模块
        ECOMPONENT_TYPE_COMPRESS,
        ECOMPONENT_TYPE_DECOMPRESS,
        
        ECOMPONENT_TYPE_FINISH			//更新完成模块
	};
		
	/// <summary>
	/// EERROR_CODE_OK is value 0, so a stage's error field that was never assigned reads as OK.
	/// </summary>
	public enum EErrorCode
	{
	    EERROR_CODE_OK,										//成功	
		
	    EERROR_CODE_PARSER_FILE_CHECKSUM_FAILED,			//分析补丁包文件时发现有文件校验错误
		EERROR_CODE_COMPARATOR_PATCHFILE_CHECKSUM_FAILED,	//比较补丁包文件时校验错误   
		
	    EERROR_CODE_DOWNLOADER_FAILED,						//下载失败
		
		EERROR_CODE_FILEFINDER_NOTFOUND,					//文件未找到
		EERROR_CODE_FILEFINDER_FIND,						//文件找到
	};
}
