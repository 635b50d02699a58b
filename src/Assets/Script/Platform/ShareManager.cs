/*
 * Bridges the game to a native Android platform layer for sharing, login, account switching,
 * logout and paid purchases, all through one lazily created singleton object. Outgoing calls go
 * through StatAgent together with this object's name. The single-string handlers such as
 * onLoginSuccess, onBuySuccess and onShareSuccess have no caller in this class and act as the
 * return path. Pay_360 stores the amount, goods ID and count in fields so that onBuySuccess can
 * later report them to the game server through OnAskBuyGem. Login results are written into
 * CommonData and PlayerHelper, then either bound to the game account or handed to the start
 * window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System.IO;


public class ShareManager : MonoBehaviour
{
    /// <summary>
    /// These three fields are set by Pay_360 and read back by onBuySuccess; by Pay_360's own doc
    /// the amount is in hundredths, so 100 is one whole unit.
    /// </summary>
    private int amountMoney = 0;
    private int goodsCount = 0;
    private int goodsID = 0;
    //分享
    public bool isShare = false; //是否分享
    /// <summary>
    /// Raised by Share and lowered by ScreenShot once the picture file exists; while it is raised,
    /// OnGUI draws WatermarkPic.
    /// </summary>
    private bool isShowWaterMark = false; //是否显示水印
    private Texture2D WatermarkPic; //水印图片
    static System.Action<JObject> AptAskOrderCompleteBack;
    static System.Action<JObject> AptAskSetNickCompleteBack;
    static System.Action<JObject> AptAskGetUserIDCompleteBack;
    private static ShareManager pInit = null;


    public static ShareManager GetInit()
    {
        if (pInit == null)
        {
            GameObject manager = new GameObject("ShareManager");
            pInit = manager.AddComponent<ShareManager>();
        }
        return pInit;
    }

    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="title">分享的标题</param>
    /// <param name="content">分享的内容</param>
    /// <param name="isSave">分享图片是否保存在系统相册</param>
    /// <param name="strUrl">分享是贴到网页的地址</param>
    public void Share(string title, string content, bool isSave = false, string strUrl = "http://www.game-site.example")
    {
        // The incoming title and content are always replaced by these fixed strings; only isSave
        // and strUrl from the caller take effect.
        title = "天天爱美丽";
        content = "《天天爱美丽》可以PK的换装游戏！搭配达人不要错过哦。 http://link.example/share";
        // On any other platform nothing happens at all, so there is no share and no reward.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (WatermarkPic == null)
            {
                // Loaded once and kept for later shares.
                WatermarkPic = (Texture2D)Resources.Load("watermark", typeof(Texture2D));
            }
            //显示水印
            isShowWaterMark = true;
            // The watermark flag set just above is lowered by ScreenShot only after the file
            // exists, so OnGUI paints the watermark into the frame that gets captured.
            StartCoroutine(ScreenShot(title, content, isSave, strUrl));
        }
    }
    //分享一次，送钻石
    private void AddShareGem()
    {
        CSAskPlatformShare askShare = new CSAskPlatformShare();
        askShare.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().PostLit(askShare, 10000, delegate(JObject resp)
        {
            int result = (int)resp["result"];
            if (result == (int)EHTTPSReqResult.HRES_SUCCEED)
            {
                Singleton<PlayerHelper>.InStance().mShareCount++;
                //获得钻石
                int newGem = (int)resp["gem"];
                // The reward is a difference: holding 100 gems and receiving gem 120 gives addGem
                // 20, which is shown; a zero or negative difference shows nothing, but the total
                // is still set below.
                int addGem = newGem - Singleton<PlayerHelper>.InStance().GetGem();
                if (addGem > 0)
                {
                    ItemDesc it = new ItemDesc();
                    it.type = (int)EGameItemType.EITEM_TYPE_GEM;
                    it.FillParam(addGem, 0);
                    GameData.ShowItemGet(it);
                }

                Singleton<PlayerHelper>.InStance().SetGem(newGem);
                // The share-complete event fires only on a successful result; failed replies are
                // dropped without notice.
                Singleton<GameEventDispatcher>.InStance().OnActiveEvent(EGameActionDefine.EACTION_EVENT_SHARE_COMPLETE, 0, 0);
            }
        }, false);
    }
    /// <summary>
    /// 分享成功
    /// </summary>
    /// <param name="strMsg"></param>
    void onShareSuccess(string strMsg)
    {
        // Only a successful share asks the server for the reward; failure and cancel just log.
        AddShareGem();
        DebugLogManager.Log("分享成功_" + strMsg);
    }

    /// <summary>
    /// 分享失败
    /// </summary>
    /// <param name="strMsg"></param>
    void onShareFailed(string strMsg)
    {
        DebugLogManager.Log("分享失败_" + strMsg);
    }
    /// <summary>
    /// 取消分享
    /// </summary>
    /// <param name="strMsg"></param>
    void onShareCancel(string strMsg)
    {
        DebugLogManager.Log("取消分享_" + strMsg);
    }

    /// <summary>
    /// 设置水印画面
    /// </summary>
    void OnGUI()
    {
        if (isShowWaterMark)
        {
            // Drawn in a fixed 270 by 140 rectangle near the top-left, not scaled to the screen
            // size.
            GUI.DrawTexture(new Rect(20, 50, 270, 140), WatermarkPic);
        }
    }
    IEnumerator ScreenShot(string title, string content, bool isSave, string strUrl)
    {
        string picPath = string.Empty;
        if (isSave)
        {
            // Waiting for the end of the frame lets ReadPixels copy a fully rendered screen,
            // watermark included.
            yield return new WaitForEndOfFrame();
            int width = Screen.width;
            int height = Screen.height;
            Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, true);
            byte[] imagebytes = tex.EncodeToPNG();
            DebugLogManager.Log("开始截图。。。。。。。。。。。。。。。。。。。。。。。。。。。。保存");

            // Saved copies go to a fixed folder on external storage, created if absent. Each name
            // is built from the current time down to ten-thousandths of a second, so repeated
            // shares do not overwrite each other.
            picPath = "/mnt/sdcard/DCIM/MHTHZ";
            if (!Directory.Exists(picPath))
            {
                Directory.CreateDirectory(picPath);
            }
            string picName = string.Format("/girl_{0}.png", System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss-ffff"));
            picPath += picName;
            File.WriteAllBytes(picPath, imagebytes);
        }
        else
        {
            string picName = "ScreenShot.png";
            picPath = Application.persistentDataPath + "/" + picName;
            // The old file is deleted first so that the existence poll below cannot succeed on a
            // stale picture.
            File.Delete(picPath);
            yield return new WaitForSeconds(0.1f);

            DebugLogManager.Log("开始截图。。。。。。。。。。。。。。。。。。。。。。。。。。。。不保存");
            // Given a bare file name, Unity writes the capture under persistentDataPath on mobile,
            // which matches picPath; the write finishes some frames later, hence the poll below.
            Application.CaptureScreenshot(picName);
        }
        // Polls every 0.05 seconds with no time limit; if the file never appears, the watermark
        // stays on and no share is opened.
        while (!File.Exists(picPath))
        {
            yield return new WaitForSeconds(0.05f);
        }

        isShowWaterMark = false;
        DebugLogManager.Log("截图完成，开始执行分享。。。。。。。。。。。。。。。。。。。。。。。。。");
        // The object's name is passed along with the picture path; when the object was created by
        // GetInit, that name is "ShareManager".
        StatAgent.OpenShare(title, content, strUrl, picPath, this.gameObject.name);
    }
    /// <summary>
    /// 调用360平台设置昵称
    /// </summary>
    /// <param name="strNickName"></param>
    public void SetNickName(string strNickName)
    {
    }
    /// <summary>
    /// 设置昵称回调
    /// </summary>
    /// <param name="strMsg"></param>
    void SetNickNameCallBack(string strMsg)
    {

    }
    /// <summary>
    /// 注销
    /// </summary>
    public void LogOutPlatform(bool isUpdate = false)
    {
        // Clears downloaded objects, textures and clothing asset bundles before resetting the
        // login flags, so the next login starts with empty caches.
        DownloadManager.GetInit().ClearAllObj();
        DownloadManager.GetInit().ClearAllTexture();
        ClothingResManager.GetInit().ClearAllAssetBundle(true);
        CommonData.bGameLogIn = false;
        CommonData.bPlatformLogIn = false;
        CommonData.bIsUpdate = false;
        // The database helper is closed only when one exists.
        if (Singleton<DBHelper>.InStance().GetTleDBHelper() != null)
        {
            Singleton<DBHelper>.InStance().GetTleDBHelper().Close();
        }
        try
        {
            // The native Logout call is made only for platform 1 outside the editor; any exception
            // from the Java bridge is swallowed, so the local logout always completes.
            if (CommonData.iPlatform == 1 && !Application.isEditor)
            {
                using (AndroidJavaClass curactivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = curactivity.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("Logout");
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        if (isUpdate)
        {
            // With isUpdate set, scene index 1 is loaded; otherwise the current scene stays.
            Application.LoadLevel(1);
        }
    }
    /// <summary>
    /// 银币购买
    /// </summary>
    /// <param name="_amountMoney">价格：单位（分）例如：100=1元</param>
    /// <param name="_goodsid">商品id</param>
    /// <param name="_goodCount">数量</param>
    public void Pay_360(int _amountMoney, int _goodsid, int _goodCount)
    {
        // This flag blocks purchases altogether and shows a not-open notice instead.
        if (ServerInfo.GetInit().isUnityAKP)
        {
            CueWindow.GetInit().Open("该功能暂未开放!", E_CueType.OneButton, null, null, "确定", "取消", null);
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            // The values are stored before the login check, so a later onBuySuccess reports them;
            // when the user is not logged in, only a login is started and this call places no
            // purchase.
            this.amountMoney = _amountMoney;
            this.goodsCount = _goodCount;
            this.goodsID = _goodsid;
            if (!CommonData.bPlatformLogIn)
            {
                if (CommonData.iPlatform == 1)
                {
                    StatAgent.Login_360(this.gameObject.name);
                }
                else
                {
                    Login360();
                }
            }
            else
            {
                if (CommonData.iPlatform == 1)
                {
                    if (ServerInfo.GetInit().CurPlatformName == "oppo")
                    {
                        // Integer division drops fractions: 600 gives 6, and 650 also gives 6. IDs
                        // 2 to 10 get one item-name form, and any other ID gets the other.
                        int goodsPrice = this.amountMoney / 100;
                        string strName = string.Empty;
                        if (goodsID >= 2 && goodsID <= 10)
                        {
                            strName = "份" + goodsPrice + "元宝石";
                        }
                        else
                        {
                            strName = "份" + goodsPrice + "元礼包";
                        }
                        StatAgent.Pay_360(this.amountMoney, this.goodsID, this.goodsCount, strName, this.gameObject.name);
                    }
                    else if (ServerInfo.GetInit().CurPlatformName == "lenovo")
                    {
                        string strName = string.Empty;
                        // The caller's ID is replaced by a platform-specific one in the goodsID
                        // field itself, so onBuySuccess later sends the replaced ID to the server.
                        // An ID outside this list leaves strName empty, and no payment is started.
                        switch (goodsID)
                        {
                            case 2:
                                goodsID = 1624;
                                strName = "10钻石";
                                break;
                            case 3:
                                goodsID = 1690;
                                strName = "60钻石";
                                break;
                            case 4:
                                goodsID = 1693;
                                strName = "125钻石";
                                break;
                            case 5:
                                goodsID = 1694;
                                strName = "260钻石";
                                break;
                            case 6:
                                goodsID = 1695;
                                strName = "520钻石";
                                break;
                            case 7:
                                goodsID = 1696;
                                strName = "1050钻石";
                                break;
                            case 8:
                                goodsID = 1697;
                                strName = "2150钻石";
                                break;
                            case 9:
                                goodsID = 1698;
                                strName = "5320钻石";
                                break;
                            case 10:
                                goodsID = 1699;
                                strName = "10888钻石";
                                break;
                            case 88:
                                goodsID = 1700;
                                strName = "25元月卡";
                                break;
                            case 89:
                                goodsID = 1701;
                                strName = "50元月卡";
                                break;
                        }
                        if (strName != string.Empty)
                        {
                            StatAgent.Pay_360(amountMoney, goodsID, goodsCount, strName, this.gameObject.name);
                        }
                    }
                    else if (ServerInfo.GetInit().CurPlatformName == "coolpad")
                    {
                        //酷派银币购买
                        string strName = string.Empty;
                        // Same scheme as the branch above, with this platform's own ID numbers.
                        switch (goodsID)
                        {
                            case 2:
                                goodsID = 1;
                                strName = "10钻石";
                                break;
                            case 3:
                                goodsID = 2;
                                strName = "60钻石";
                                break;
                            case 4:
                                goodsID = 3;
                                strName = "125钻石";
                                break;
                            case 5:
                                goodsID = 4;
                                strName = "260钻石";
                                break;
                            case 6:
                                goodsID = 5;
                                strName = "520钻石";
                                break;
                            case 7:
                                goodsID = 6;
                                strName = "1050钻石";
                                break;
                            case 8:
                                goodsID = 7;
                                strName = "2150钻石";
                                break;
                            case 9:
                                goodsID = 8;
                                strName = "5320钻石";
                                break;
                            case 10:
                                goodsID = 9;
                                strName = "10888钻石";
                                break;
                            case 88:
                                goodsID = 10;
                                strName = "25元月卡";
                                break;
                            case 89:
                                goodsID = 11;
                                strName = "50元月卡";
                                break;
                        }
                        if (strName != string.Empty)
                        {
                            StatAgent.Pay_360(amountMoney, goodsID, goodsCount, strName, this.gameObject.name);
                        }
                    }
                    else
                    {
                        // Other platform names use the overload without an item name and pass the
                        // ID unchanged.
                        StatAgent.Pay_360(this.amountMoney, this.goodsID, this.goodsCount, this.gameObject.name);
                    }
                }
                else
                {
                    // Outside platform 1, an already logged-in user is sent through Login360,
                    // which then only messages the start window.
                    Login360();
                }
            }
        }
    }
    /// <summary>
    /// 登陆360
    /// </summary>
    public void Login360()
    {
        if (!CommonData.bPlatformLogIn)
        {
            // The guest platform skips the native login and passes the device identifier as the
            // user ID through the same success handler.
            if (ServerInfo.GetInit().CurPlatformName == "guest")
            {
                onLoginSuccess(SystemInfo.deviceUniqueIdentifier);
            }
            else
            {
                StatAgent.Login_360(this.gameObject.name);
            }
        }
        else
        {
            // Already logged in, so the start window is told to go on with the game login.
            Base.GetInit().GetWindow("Panel-StartWindow").SendMessage("LogIn", SendMessageOptions.DontRequireReceiver);
            return;
        }
    }

    /// <summary>
    /// 协成UCWeb平台获取userId
    /// </summary>
    /// <param name="strsid"></param>
    /// <param name="cc"></param>
    void GetUserID(string strsid, Action<string> cc)
    {
        StartCoroutine(IRequest(strsid, cc));
    }
    /// <summary>
    /// 向UC的WEB服务器取值回调
    /// </summary>
    /// <param name="post"></param>
    /// <param name="cc"></param>
    /// <returns></returns>
    IEnumerator IRequest(string post, Action<string> cc)
    {
        string _url = "http://verify.example/uc-sdkserver-demo-php/VerifySessionClient.php";
        string paras = post;
        byte[] data = System.Text.Encoding.UTF8.GetBytes(paras);
        // The session string is posted as a UTF-8 body to a fixed verification address. cc
        // receives the raw reply text only when the request succeeds with a non-empty body;
        // otherwise a login-failed notice is shown and cc is never called.
        WWW www = new WWW(_url, data);
        yield return www;
        if (www.error == null)
        {
            if (www.text != string.Empty)
            {
                cc(www.text);
            }
            else
            {
                CueWindow.GetInit().Open("登陆失败，请重新登陆！", E_CueType.OneButton, null, null, "确定", "取消", null);
            }
        }
        else
        {
            CueWindow.GetInit().Open("登陆失败，请重新登陆！", E_CueType.OneButton, null, null, "确定", "取消", null);
        }
    }

    /// <summary>
    /// 获取平台账号对应的用户蒂亚u
    /// </summary>
    public string GetPlatformUID(string uid)
    {
        // Appends the current platform name: uid "abc" on platform "p" becomes "abc_p", so the
        // same raw ID on two platforms maps to different players.
        string playerID = uid + "_" + ServerInfo.GetInit().CurPlatformName;
        return playerID;
    }
    //登录事件
    void LogInEvent()
    {
        // Proceeds only once a user ID has been set.
        if (CommonData.strUserID != string.Empty)
        {
            Base.GetInit().GetWindow("Panel-StartWindow").SendMessage("LogIn", SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    ///登录成功后后调用  这里才是真正的userID
    /// </summary>
    /// <param name="strUserID"></param>
    void onLoginSuccess(string strUserID)
    {
        try
        {
            // One platform name sends the raw token through GetUserID to obtain the account ID;
            // every other name uses the string as the user ID directly.
            if (ServerInfo.GetInit().CurPlatformName == "uc")
            {
                GetUserID(strUserID, delegate(string str)
                {
                    JObject json = JObject.Parse(str);
                    Debug.Log("json信息：" + json.ToString());
                    // A state code other than 1 takes the top-level id, still marks the platform
                    // login, and asks for confirmation, with LogInEvent running only on the
                    // confirm button. Code 1 takes data.accountId instead.
                    if (int.Parse(json["state"]["code"].ToString()) != 1)
                    {
                        CommonData.strUserID = GetPlatformUID(json["id"].ToString());
                        CommonData.bPlatformLogIn = true;
                        Singleton<PlayerHelper>.InStance().mUID = CommonData.strUserID;
                        CueWindow.GetInit().Open("您现在处于调试模式，账号信息将不保存,是否继续?", E_CueType.TwoButton, LogInEvent, null, "确定", "取消", null);
                    }
                    else
                    {
                        CommonData.strUserID = GetPlatformUID(json["data"]["accountId"].ToString());
                        CommonData.bPlatformLogIn = true;
                        Singleton<PlayerHelper>.InStance().mUID = CommonData.strUserID;
                        // Platform 0 first binds the platform account to the game account; other
                        // platforms go straight to the game login.
                        if (CommonData.iPlatform == 0)
                        {
                            LockAccountInfo(CommonData.strUserID);
                        }
                        else
                        {
                            Base.GetInit().GetWindow("Panel-StartWindow").SendMessage("LogIn", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                });
            }
            else
            {
                CommonData.strUserID = GetPlatformUID(strUserID);
                CommonData.bPlatformLogIn = true;
                Singleton<PlayerHelper>.InStance().mUID = CommonData.strUserID;
                if (CommonData.iPlatform == 0)
                {
                    LockAccountInfo(CommonData.strUserID);
                }
                else
                {
                    Base.GetInit().GetWindow("Panel-StartWindow").SendMessage("LogIn", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        catch (Exception ex)
        {
            // This catch covers only the synchronous part; the GetUserID callback runs later
            // inside the coroutine, outside this try.
            CommonData.bPlatformLogIn = false;
            Debug.Log("登陆错误_" + ex.Message);
        }
    }
    /// <summary>
    ///登录失败
    /// </summary>
    /// <param name="strMsg"></param>
    void onLoginFailed(string strMsg)
    {
        SmallLoading.GetInit().Close(E_CloseType.All);
        DebugLogManager.Log("登录失败_" + strMsg);
        // Confirming the notice runs ReLoadStartLevel, which logs out and reloads scene 1.
        CueWindow.GetInit().Open("请重新登陆游戏!", E_CueType.OneButton, ReLoadStartLevel, null, "确定", "取消", null);
    }
    /// <summary>
    /// 取消登录
    /// </summary>
    /// <param name="strMsg"></param>
    void onLoginCancel(string strMsg)
    {
        SmallLoading.GetInit().Close(E_CloseType.All);
        DebugLogManager.Log("取消登录_" + strMsg);
    }
    void ReLoadStartLevel()
    {
        LogOutPlatform(true);
    }
    /// <summary>
    /// 支付成功
    /// </summary>
    /// <param name="strMsg"></param>
    void onBuySuccess(string strMsg)
    {
        // The message string is used as the order ID, while the amount, ID and count come from the
        // fields set by the last Pay_360 call. The result callback is empty, so every effect
        // happens inside OnAskBuyGem.
        OnAskBuyGem(strMsg, amountMoney, goodsID, goodsCount, delegate(JObject SCRetGetSuitPrize)
        {
        });
        DebugLogManager.Log("支付成功_" + strMsg);
    }
    /// <summary>
    /// 支付失败
    /// </summary>
    /// <param name="strMsg"></param>
    void onBuyFailure(string strMsg)
    {
        DebugLogManager.Log("支付失败_" + strMsg);
    }
    /// <summary>
    /// 用户取消支付
    /// </summary>
    /// <param name="strMsg"></param>
    void onBuyPayCancel(string strMsg)
    {
        DebugLogManager.Log("用户取消支付_" + strMsg);
    }
    /// <summary>
    /// 切换账号 成功回调
    /// </summary>
    /// <param name="strMsg"></param>
    void onChangleAccountSuccess(string strMsg)
    {
        Debug.Log("切换账号成功****************************" + strMsg);
        // An empty message is treated as no account, and the platform login is cleared. Either way
        // the game login is reset and the opening scene is reloaded.
        if (strMsg != string.Empty)
        {
            CommonData.bPlatformLogIn = true;
            CommonData.strUserID = GetPlatformUID(strMsg);
            Singleton<PlayerHelper>.InStance().mUID = CommonData.strUserID;
            CommonData.isChangle = true;
        }
        else
        {
            CommonData.bPlatformLogIn = false;
            CommonData.isChangle = false;
        }
        CommonData.bGameLogIn = false;
        Application.LoadLevel((int)ELevelName.eLevelName_OPEN_MOVIE);
    }
    /// <summary>
    /// 锁定游戏账号和平台账号的对应关系
    /// </summary>
    /// <param name="userID"></param>
    void LockAccountInfo(string userID)
    {
        // On success the login platform switches to ELP_RSSP and the opening scene is reloaded
        // with fresh login flags; on failure LogOutPlatform(true) returns to scene 1.
        Singleton<PlayerHelper>.InStance().OnAskBindPlatformAccount(userID, delegate(JObject resp)
        {
            int result = (int)resp["result"];
            if (result == (int)EHTTPSReqResult.HRES_SUCCEED)
            {
                Debug.Log("绑定成功_____________________________________________________________________" + userID);
                CommonData.iPlatform = (int)ELoginPlatform.ELP_RSSP;
                CommonData.bPlatformLogIn = true;
                CommonData.isChangle = true;
                CommonData.bGameLogIn = false;
                CommonData.bIsUpdate = false;
                Application.LoadLevel((int)ELevelName.eLevelName_OPEN_MOVIE);
            }
            else
            {
                Debug.Log("_____________________________________________________________________绑定失败");
                LogOutPlatform(true);
            }
        });
    }
    /// <summary>
    /// 弹出提示
    /// </summary>
    /// <param name="info"></param>
    void ShowCueInfo(string info)
    {
        CueWindow.GetInit().Open(info, E_CueType.OneButton, null, null, "确定", "取消", null);
    }

    /// <summary>
    /// 请求访问服务器平台账号购买钻石
    /// </summary>
    /// <param name="strOrderID">订单ID</param>
    /// <param name="_amountMoney">价格</param>
    /// <param name="_goodsid">物品ID</param>
    /// <param name="_goodCount">数量</param>
    /// <param name="cb">回调</param>
    public void OnAskBuyGem(string strOrderID, int _amountMoney, int _goodsid, int _goodCount, Action<JObject> cb)
    {
        CSAskPayRMB userbuygem = new CSAskPayRMB();
        userbuygem.strOrdreID = strOrderID;
        userbuygem.rmb = _amountMoney;
        userbuygem.goodsid = _goodsid;
        userbuygem.num = _goodCount;
        UnityHttpHelper.InStance().PostLit(userbuygem, 10000, delegate(JObject resp)
        {
            int result = (int)resp["result"];
            if (result == (int)EHTTPSReqResult.HRES_SUCCEED)//EHTTPSReqResult.HRES_SUCCEED = 2
            {
                int rmb = (int)resp["rmb"];
                int goodsid = (int)resp["goodsid"];
                // A reply below 100 is dropped before any state change; because this return leaves
                // the delegate, cb is not called either.
                if (rmb < 100)
                {
                    return;
                }
                // The amount in hundredths becomes a decimal price, so 2500 gives 25.0, which is
                // sent to analytics with the goods ID.
                double price = double.Parse(rmb.ToString()) / 100;
                StatAgent.PayAgent(price, goodsid.ToString(), 1, rmb, 3);
                // IDs 88 and 89 each start a 30-day counter and reset its reward value to 0.
                if (goodsid == 88)
                {
                    Singleton<PlayerHelper>.InStance().mVipDays = 30;
                    Singleton<PlayerHelper>.InStance().mVipReward = 0;
                    StatAgent.onEvent(((int)EMoneyPackPayType.EMoneyPagkType_MonthCardDaHui).ToString());
                }
                if (goodsid == 89)
                {
                    Singleton<PlayerHelper>.InStance().mMonth50Days = 30;
                    Singleton<PlayerHelper>.InStance().mMonth50Reward = 0;
                    StatAgent.onEvent(((int)EMoneyPackPayType.EMoneyPagkType_Month50CardDaHui).ToString());
                }
                
				Singleton<PlayerHelper>.InStance().mVipLev = int.Parse(resp["lv"].ToString());
				Singleton<PlayerHelper>.InStance().mPayRmb = int.Parse(resp["cur"].ToString());
				// Checked before mPayRmbNewVer is overwritten below, so the first-pay event fires
				// only when the stored total was still 0.
				if( Singleton<PlayerHelper>.InStance().mPayRmbNewVer == 0 ){
					StatAgent.onEvent(((int)EMoneyPackPayType.EMoneyPackType_FirstPay).ToString());
				}

				//除月卡外，用户充值总额
				Singleton<PlayerHelper>.InStance().mPayRmbNewVer = int.Parse(resp["newcur"].ToString());

                int newGem = (int)resp["gem"];
                // Gem prizes are not added as items, because the new total set here already
                // includes them; every prize, gem or not, is still shown.
                Singleton<PlayerHelper>.InStance().SetGem(newGem);
                JArray jarry = JArray.Parse(resp["prizes"].ToString());
                for (int idx = 0; idx < jarry.Count; idx++)
                {
                    ItemDesc it = new ItemDesc();
                    it.type = (int)jarry[idx]["type"];
                    it.param = (int)jarry[idx]["param"];
                    if (it.type != (int)EGameItemType.EITEM_TYPE_GEM)
                    {
                        Singleton<PlayerHelper>.InStance().AddItem(it);
                    }
                    GameData.ShowItemGet(it);
                }

                // While that activity exists, the paid amount is also added to its running total.
                if (Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Valentine) != null)
                {
                    Singleton<ValentineHelper>.InStance().mValentinePayRMB += rmb;
                }
            }
            // The callback gets every reply, failed ones included, except those cut off by the
            // under-100 return.
            if (cb != null)
            {
                cb(resp);
            }
        }, false);
    }

    public void SendAPKCode()
    {
    }
    void LateSendCode()
    {
        // Reports the user ID, platform name, version and checksum code to the server; the reply
        // is ignored.
        CSAskAppSafeCheck asInit = new CSAskAppSafeCheck();
        asInit.uid = Singleton<PlayerHelper>.InStance().mUID;
        asInit.platform = ServerInfo.GetInit().CurPlatformName;
        asInit.version = ServerInfo.GetInit().m_strVersion;
        asInit.checksum = ServerInfo.GetInit().m_Code.ToString();
        UnityHttpHelper.InStance().PostLit(asInit, 10000, delegate(JObject resp)
        {
        }, false);
    }
}
