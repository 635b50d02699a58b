/*
 * Runs the startup and update screen. Start either begins IE_LoadServerConfig directly or calls
 * the Android InitUM, and the UmCallback handlers then continue or stop the flow.
 * IE_LoadServerConfig fetches a Base64 JSON config, sets the main server, initializes
 * UnityHttpHelper, and shows the placard or requests announcements. CheckFiles copies resources
 * listed in CopyList.txt from streaming assets into writable storage when the stored resource
 * version is below curResVersion. AskResInfo then asks the server how to proceed: a hot update
 * through StartUpdate, a message, or loading level 2. ServerInfo and the PlayerPrefs key m_KeyVal
 * carry the shared state between these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;  
using UnityEngine;
using System.Security.Cryptography;  
using static Foundation;
using Newtonsoft.Json.Linq;

public class DownLoadWindow : MonoBehaviour
{
    public GameObject updateObj;                //更新的窗口
    public UISprite ProgressSpr;                //进度条下载部分
    public UILabel ProgressLab;                 //进度条上的文字
    public UILabel loadLab;                     //进度条的下载数字
    public UILabel loadNum;                     //正在加载的文字
    public UILabel newVersion;                  //最新资源版本
    public UILabel curVersion;                  //当前资源版本
    public UILabel tipsLab;						//提示
    public GameObject PlacardObj;              // 广告窗口直接显示
    public UIButton goWeb;                      //广告网页跳转
    public UIButton ClosePlacard;               //关闭广告界面
    /// <summary>
    /// Seconds between tip changes, and curTime counts down from it in Update.
    /// </summary>
    float fChangeTime = 5.0f;
    float curTime;
    float tempTime;
    Dispatcher m_curDisp;  

    static DownLoadWindow pInit = null;
    void Awake()
    {
        // Keeps the screen on while long copies and downloads run.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        pInit = this;
    }

    /// <summary>
    /// Filled by IE_LoadCopyConfig with one relative file name per line and then read by IE_Copy in
    /// order.
    /// </summary>
    List<string> CopyList = new List<string>();         //用于存储需要复制的列表
    void Start()
    {
        // EnableLog is static, so it stays on for the rest of the session.
        DebugLogManager.EnableLog = true;
        updateObj.SetActive(false); 
        goWeb.SetClickEvent(goWebEvent, string.Empty);              //广告网页跳转按钮注册点击事件
        ClosePlacard.SetClickEvent(ClosePlacardEvent, string.Empty);    //广告直接关闭按钮注册点击事件

        if (ServerInfo.GetInit().isUnityAKP)
        {
            StartCoroutine("IE_LoadServerConfig");
        }
        else
        {
            try
            {
                // In the editor nothing is called here and no config load starts from Start.
                if (!Application.isEditor)
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            jo.Call("InitUM");
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // If the Java call throws, the code falls back to loading the server config
                // directly.
                StartCoroutine("IE_LoadServerConfig");
            }
        }
    }

    /// <summary>
    /// 小酒吧 - websdk 判断不是最新版本
    /// </summary>
    /// <param name="str"></param>
    void UmCallback_NoUpdate(string str) 
    {
        StartCoroutine("IE_LoadServerConfig");
    }

    void UmCallback_TimeOut(string str)
    {
        CueWindow.GetInit().Open("连接超时，请检查网络情况后重试。", E_CueType.TwoButton, OK_Event, Cancle_Event);
    }

    void UmCallback_UpdateLate(string str)
    {
        Application.Quit();
    }

    void UmCallback_UpdateProgress(string strProgress)
    {
        // The argument is a percentage, for example "45" gives a fill of 0.45, and float.Parse
        // throws on non-numeric text.
        float fProgress = float.Parse(strProgress);

        SetInfo("正在下载中......", fProgress / 100);
    }

    void OnEnable()
    {
        // Update calls OnEnable when the countdown reaches zero, so the tip changes about every 5
        // seconds.
        curTime = fChangeTime;
        if (tipsLab)
        {
            tipsLab.text = TipsManager.GetInit().GetTip();
        }
    }

    void Update()
    {
        curTime -= Time.deltaTime;
        if (curTime <= 0)
        {
            OnEnable();
        }

        if (Input.GetKeyUp(KeyCode.Escape))                                                                           //返回键
        {
            // The first callback, run by the OK button, is Cancle_Event, which quits the game, and
            // the cancel button has no callback.
            CueWindow.GetInit().Open("您是否要退出游戏?", E_CueType.TwoButton, Cancle_Event, null);
        }
    }

    /// <summary>
    /// 客户端连接平台服务器得到各种配置信息
    /// </summary>
    /// <returns></returns>
    IEnumerator IE_LoadServerConfig()
    {
        SetInfo("获取服务器地址......", 1.0f);

        #region // 12530

        // The platform name and app version are appended as the query string to whichever config
        // URL is chosen below.
        string httpStr = string.Format("?plat={0}&ver={1}", ServerInfo.GetInit().CurPlatformName, ServerInfo.GetInit().m_strVersion);
        string urlPath = string.Empty;
        if (File.Exists("/mnt/sdcard/mhthz.txt"))
        {
            StreamReader sr = File.OpenText("/mnt/sdcard/mhthz.txt");
            if (sr != null)
            {
                int i = 0;
                // At most three lines are read, and a missing line is skipped.
                for (; i < 3; i++)
                {
                    string strLine = sr.ReadLine();
                    if (strLine != null)
                    {
                        if (i == 0)
                        {
                            urlPath = strLine;
                            ServerInfo.GetInit().isTestServer = true;
                            Debug.Log("启用测试服务器成功。。。");
                        }
                        else if (i == 1)
                        {
                            // int.Parse throws if the second line is not a number.
                            ServerInfo.GetInit().CurPoint = int.Parse(strLine);
                        }
                        else if (i == 2)
                        {
                            // The third line must equal today's date as yyyy-MM-dd, for example a
                            // file dated the previous day replaces the test URL with the normal
                            // config URL.
                            string temTime = System.DateTime.Now.ToString("yyyy-MM-dd");
                            if (temTime != strLine)
                            {
                                Debug.Log("测试服务器已过期。。。" + temTime);
                                if (ServerInfo.GetInit().CurPlatformName == "guest")
                                {
                                    urlPath = "http://config.example/gpconfig.php" + httpStr;
                                }
                                else
                                {
                                    urlPath = "http://config.example/gpconfig.php" + httpStr;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                Debug.Log("启用测试服务器失败。。。");
            }
        }
        else
        {
            if (ServerInfo.GetInit().CurPlatformName == "guest")
            {
                urlPath = "http://192.168.10.34/MM-Loyal-Web/WebConfig.php" + httpStr;
            }
            else
            {
                urlPath = "http://config.example/gpconfig.php" + httpStr;
            }
        }

        #endregion

        WWW www = new WWW(urlPath);
        yield return www;

        if (www.error == null)
        {
            // The response body is Base64-decoded before JSON parsing, and the main_server key
            // must be present or the indexer fails.
            JObject json = JObject.Parse(Base64Util.Decode(www.text));
            string main_server = json["main_server"].ToString();
            ServerInfo.GetInit().m_strServer = main_server;

            // The helper must be initialized here before AskResInfo or OnAsk_GamePlacard post
            // anything through it.
            UnityHttpHelper.InStance().Initialize(ServerInfo.GetInit().m_strServer, ServerInfo.GetInit().m_strKeys);

            updateObj.SetActive(false);
            // Step03 更新广告页面
            string KeyStr = "IsLook_" + ServerInfo.GetInit().m_strVersion;
            // GetInt returns 0 for a missing key, so the placard is shown on the first three
            // launches of each version, and on the fourth KeyVal is 3 and announcements are
            // requested instead.
            int KeyVal = PlayerPrefs.GetInt(KeyStr);
            if (KeyVal < 3)
            {
                PlacardObj.SetActive(true);
                KeyVal++;
                PlayerPrefs.SetInt(KeyStr, KeyVal);
                PlayerPrefs.Save();
            }
            else 
            {
                OnAsk_GamePlacard((JObject resp_Placard) =>
                {
                });
            }
        }
        else
        {
            Debug.Log(www.error);
            StatAgent.onEvent(E_AsyncStatId.EDS_SERVERERROR.GetHashCode().ToString());
            // Choosing retry reloads level 1 through OK_Event, and cancel quits.
            CueWindow.GetInit().Open("获取服务器列表异常，是否重试？", E_CueType.TwoButton, OK_Event, Cancle_Event);
        }

        if (www.assetBundle != null) www.assetBundle.Unload(true);
    }

    /// <summary>
    /// 检测本地文件是否需要解压
    /// </summary>
    void CheckFiles()
    {
        // The copy step is considered only when isSimple is 0, and a fresh install reads 0 from
        // PlayerPrefs, so 0 < 3 triggers the copy.
        if (isSimple == 0)
        {
            int oldResVersion = PlayerPrefs.GetInt(ServerInfo.GetInit().m_KeyVal);
            if (oldResVersion < curResVersion)
            {
                StartCoroutine("IE_LoadCopyConfig");
                return;
            }
        }
        AskResInfo();

    }

    /// <summary>
    /// 加载资源配置表
    /// </summary>
    /// <returns></returns>
    IEnumerator IE_LoadCopyConfig()
    {
        string strPath = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            strPath = Application.streamingAssetsPath + "/CopyList.txt";
        }
        else
        {
            strPath = "file://" + Application.streamingAssetsPath + "/CopyList.txt";
        }

        WWW www = new WWW(strPath);
        yield return www;

        if (www.error == null)
        {
            StringReader sr = new StringReader(www.text);   //系统.io命名空间下的stringreader
            if (sr != null)
            {
                while (true)
                {
                    string strLine = sr.ReadLine();
                    if (strLine != null)
                    {
                        CopyList.Add(strLine);
                    }
                    else
                    {
                        break;
                    }
                }

                sr.Close();
                // An empty list is treated the same as a failed read: both buttons quit.
                if (CopyList.Count > 0)
                {
                    tempTime = Time.time;
                    // The copy is started by name so that IE_Copy can later stop and restart
                    // itself by name.
                    StartCoroutine("IE_Copy", 0);												                            //开始拷贝文件
                    StopCoroutine("IE_LoadCopyConfig");
                }
                else 
                {
                    CueWindow.GetInit().Open("资源损坏，请重新下载版本!", E_CueType.TwoButton, Cancle_Event, Cancle_Event);
                }
            }
        }
        else
        {
            CueWindow.GetInit().Open("资源损坏，请重新下载版本!", E_CueType.TwoButton, Cancle_Event, Cancle_Event);
        }
        if (www.assetBundle != null) www.assetBundle.Unload(true);
    }

    /// <summary>
    /// 读取内存copy到沙盒
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    IEnumerator IE_Copy(int index)
    {
        // Every tenth file, starting with index 0, waits 15 ms before copying.
        if (index % 10 == 0)
        {
            yield return new WaitForSeconds(0.015f);
        }

        int max = CopyList.Count;
        string strPath = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            strPath = Application.streamingAssetsPath + "/Res/";
        }
        else
        {
            strPath = "file://" + Application.streamingAssetsPath + "/Res/";
        }
        string name = CopyList[index];
        string path = Application.persistentDataPath + "/" + name;
        // On iOS the copy goes to temporaryCachePath instead of persistentDataPath.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            path = Application.temporaryCachePath + "/" + name;
        }
        // For example index 4 of 20 files shows "5/20" with a fill of 0.25.
        SetInfo("初始化资源: " + (index + 1) + "/" + max, (index + 1) / (float)max);
        WWW www = new WWW(strPath + name);
        yield return www;

        // A file that fails to load is logged and skipped, and copying goes on with the next
        // index.
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            File.WriteAllBytes(path, www.bytes);
            if (www.assetBundle != null) www.assetBundle.Unload(true);
        }
        StopCoroutine("IE_Copy");
        index++;
        // Each file starts a new IE_Copy with the next index instead of looping inside one
        // coroutine.
        if (index < max)
        {
            StartCoroutine("IE_Copy", index);
        }
        else
        {
            Debug.Log("用时:" + (Time.time - tempTime));
            // Storing curResVersion after the last file keeps CheckFiles from copying again on
            // later launches.
            PlayerPrefs.SetInt(ServerInfo.GetInit().m_KeyVal, curResVersion);
            PlayerPrefs.Save();
            AskResInfo();
            StopCoroutine("IE_Copy");
        }
    }

    /// <summary>
    /// 外部设置当前进度条的数字
    /// </summary>
    /// <param name="_val"></param>
    public void SetInfo(string str, int _val)
    {
        updateObj.SetActive(true);
        // _val is in thousandths, for example 500 gives 0.5, "50%" and, with m_ResSize 2048,
        // "1024/2048 KB". Note that a call such as SetInfo("x", 1) binds to this int overload and
        // means 0.1%, not full.
        float fVal = _val / 1000.0f;
        ProgressSpr.fillAmount = fVal;
        ProgressLab.text = (int)(fVal * 100) + "%";
        loadLab.text = (int)(ServerInfo.GetInit().m_ResSize * fVal) + "/" + ServerInfo.GetInit().m_ResSize + " KB";
        loadNum.text = str;
        newVersion.text = "最新资源版本: " + (ServerInfo.GetInit().m_ResVersion + 1);
        curVersion.text = "当前资源版本: " + (ServerInfo.GetInit().m_ResVersion);
    }

    /// <summary>
    /// Shows progress for a full version update, using strVersion from the last AskResInfo reply.
    /// </summary>
    public void SetInfo(float progressVal)
    {
        updateObj.SetActive(true);
        ProgressSpr.fillAmount = progressVal;
        ProgressLab.text = (int)(progressVal * 100) + "%";
        loadLab.text = (int)(ServerInfo.GetInit().m_ResSize * progressVal) + "/" + ServerInfo.GetInit().m_ResSize + " KB";
        loadNum.text = "更新进度: " + 1 + "/" + 1;
        newVersion.text = "最新版本: " + strVersion;
        curVersion.text = "当前版本: " + ServerInfo.GetInit().m_strVersion;
    }

    /// <summary>
    /// Plain status form: str goes into loadLab, and the count and version labels are cleared.
    /// </summary>
    public void SetInfo(string str, float progressVal = 1.0f)
    {
        updateObj.SetActive(true);
        ProgressSpr.fillAmount = progressVal;
        ProgressLab.text = (int)(progressVal * 100) + "%";
        loadLab.text = str;
        loadNum.text = string.Empty;
        newVersion.text = string.Empty;
        curVersion.text = string.Empty;
    }

    /// <summary>
    /// 错误代码提示
    /// </summary>
    /// <param name="code"></param>
    public void SetErrorInfo(EErrorCode code)
    {
        CueWindow.GetInit().Open("错误代码：" + (int)code + ",是否重试?", E_CueType.TwoButton, OK_Event, Cancle_Event);
    }

    void OK_Event()
    {
        // Retrying reloads scene index 1, which restarts the whole startup flow.
        Application.LoadLevel(1);
    }

    void Cancle_Event()
    {
        Application.Quit();
    }

    public void UpdateComplete()
    {
        // Without a dispatcher, the stored resource version stays as it was and the server is
        // asked again.
        if (m_curDisp != null)
        {
            string strNewResVersion = m_curDisp.mPatchFileFormat.version;
            PlayerPrefs.SetInt(ServerInfo.GetInit().m_KeyVal, int.Parse(strNewResVersion));
            PlayerPrefs.Save();
        }
        AskResInfo();
    }


    /// <summary>
    /// 更新本地资源
    /// </summary>
    int isSimple = 0;
    /// <summary>
    /// Resource version written to m_KeyVal after copying, and CheckFiles compares the stored value
    /// against it.
    /// </summary>
    int curResVersion = 3;
    string strType = string.Empty;
	string strVersion = string.Empty;
    string downUrl = string.Empty;
    public void AskResInfo()
    {
        CSAskGameVersion Ask_Av = new CSAskGameVersion();
        Ask_Av.version = ServerInfo.GetInit().m_strVersion;
        // The stored resource version is sent, and it is 0 if nothing was ever stored.
        Ask_Av.resource = PlayerPrefs.GetInt(ServerInfo.GetInit().m_KeyVal);
        Ask_Av.plat = ServerInfo.GetInit().CurPlatformName;
        Ask_Av.simple = isSimple;
        ServerInfo.GetInit().m_ResVersion = Ask_Av.resource;
        StatAgent.onEvent(E_AsyncStatId.EDS_DBVERSION.GetHashCode().ToString());

        UnityHttpHelper.InStance().Post(Ask_Av, 10000, (JObject resp) =>
            {
                int result = (int)resp["result"];
                if (result == (int)Notice.ENotice_Failed) //通讯失败弹出提示框
                {
                    CueWindow.GetInit().Open("通讯失败,是否重试?", E_CueType.TwoButton, OK_Event, Cancle_Event);
                }
                else if (result == (int)Notice.ENotice_Server_Maintaining)
                {
                    CueWindow.GetInit().Open("服务器维护中......", E_CueType.OneButton, Cancle_Event);
                }
                else
                {
                    // A missing url, size, sum, type or ver key throws, which shows the
                    // maintenance message and stops.
                    try
                    {
                        ServerInfo.GetInit().m_ResServer = resp["url"].ToString();
                        ServerInfo.GetInit().m_ResSize = int.Parse(resp["size"].ToString());
                        ServerInfo.GetInit().m_ResMd5 = resp["sum"].ToString();
                        strType = resp["type"].ToString();
                        strVersion = resp["ver"].ToString();

                        #region // 12530发来的消息
                        downUrl = ServerInfo.GetInit().m_ResServer;
                        #endregion
                    }
                    catch (System.Exception ex)
                    {
                        CueWindow.GetInit().Open("服务器维护中......", E_CueType.OneButton, Cancle_Event);
                        return;
                    }
                    // A resource update starts StartUpdate with the stored version and the server
                    // URL and MD5 just read.
                    if (result == (int)Notice.ENotice_Game_ResUpdate)
                    {
                        StartCoroutine(StartUpdate(Ask_Av.resource, ServerInfo.GetInit().m_ResServer, ServerInfo.GetInit().m_ResMd5)); //启动更新程序
                    }
                    else if (result == (int)Notice.ENotice_err_msg_ver)
                    {
                        // All three type values show the same message, and OK quits.
                        if (strType == "url")
                        {
                            CueWindow.GetInit().Open("有新的游戏版本，请到平台重新下载游戏!", E_CueType.OneButton, Cancle_Event); //要重新下载整包
                        }
                        else if (strType == "patch")
                        {
                            CueWindow.GetInit().Open("有新的游戏版本，请到平台重新下载游戏!", E_CueType.OneButton, Cancle_Event);
                        }
                        else
                        {
                            CueWindow.GetInit().Open("有新的游戏版本，请到平台重新下载游戏!", E_CueType.OneButton, Cancle_Event);
                        }
                    }
                    else
                    {
						// Any other result marks the package update flag and loads level 2.
						CommonData.bIsUpdate = true;											//是否更新包体
                        Application.LoadLevel(2);
                    }
                }
            });
    }

    /// <summary>
    /// 联网获取游戏的开服公告
    /// </summary>
    /// <param name="cb"></param>
    private void OnAsk_GamePlacard(Action<JObject> cb = null)
    {
        CSAskAnnouncement req_ga = new CSAskAnnouncement();
        UnityHttpHelper.InStance().Post(req_ga, 10000, (JObject resp) =>
        {
            // 申请宣传公告返回结果
            int result = (int)resp["result"];
            Debug.Log("申请游戏公告：" + result);
            // Only on success is each ctx entry turned into an announcement and the list sent to
            // the placard window's Reset. cb runs in both cases.
            if (result == (int)Notice.ENotice_OK)
            {
                List<LadiesAnnouncement> gameann = new List<LadiesAnnouncement>();
                JArray ctx = JArray.Parse(resp["ctx"].ToString());
                for (int i = 0; i < ctx.Count; i++)
                {
                    LadiesAnnouncement de = new LadiesAnnouncement();
                    de.title = (string)ctx[i]["title"];
                    de.ctx = (string)ctx[i]["ctx"];
                    gameann.Add(de);
                }
                Base.GetInit().GetWindow("Panel-GamePlacardWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-GamePlacardWindow").SendMessage("Reset", gameann, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                GameData.ShowNotice(result);    // 显示错误信息
            }
            if (cb != null)
                cb(resp);
        });
    }

    void ClosePlacardEvent(object obj)
    {
        // Closing the placard then requests announcements, so they appear after the placard as
        // well.
        PlacardObj.SetActive(false);

        OnAsk_GamePlacard((JObject resp_Placard) =>
        {
        });
    }


    void goWebEvent(object obj)
    {
        Application.OpenURL("http://www.baidu.com");
    }

    public static DownLoadWindow GetInit()
    {
        return pInit;
    }

    #region // 处理热更新
    /// <summary>
    /// 更新方法
    /// </summary>
    /// <param name="Version">当前更新版本</param>
    /// <param name="strServer">更新包服务器地址</param>
    /// <param name="strMD5">更新包的MD5值</param>
    /// <returns></returns>
    public IEnumerator StartUpdate(int Version, string strServer, string strMD5)
    {
        //1、创建调度器
        m_curDisp = UpdateManager.CreateUpdateDispatcher();

        yield return StartCoroutine(m_curDisp.StartUpdate(Version.ToString(), strServer, strMD5,
                                                  new PatchFileDownloader(),
                                                  new MD5MemoryComparator(),
                                                  new PatchFileParser(),
                                                  new PatchFileExecutor(),
                                                  new UpdateMonitor()));

        UpdateManager.DestoryUpdateDispatcher();
        yield return null;
    }

    #endregion
}
