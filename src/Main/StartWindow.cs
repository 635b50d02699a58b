/*
 * Start screen that sets up the HTTP helper, chooses the login handler for the account button, and
 * drives login. Account players go through the platform login; guests get a device-derived UID and
 * then a login request. A login result of 2 rebuilds the local database, requests initialization
 * info, registers message handlers and runs LogIn_Success. LogIn_Success shows a start effect,
 * masks the screen and after 1.45 seconds routes to either the cover flow or the world map. When
 * already logged in, CommonData.bGameLogIn sends both handlers straight to LogIn_Success.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class StartWindow : MonoBehaviour {

	public GameObject	m_Label_SwitchAcc;
	public UIButton		AccountBtn;
	public UIButton		YouKeBtn;
	
	public UILabel		VersionLab;

	void Start () {
		m_Label_SwitchAcc.GetComponent<UILabel>().text = "切换帐号>>";
	
		UnityHttpHelper.InStance().Initialize(ServerInfo.GetInit().m_strServer, ServerInfo.GetInit().m_strKeys);
		
		if(ServerInfo.GetInit().isUnityAKP) {
			// With isUnityAKP set, the visible account button runs the guest flow; the separate
			// guest button is hidden in both cases.
			AccountBtn.SetClickEvent(YouKeLogInEvent, string.Empty);
		} else {
			AccountBtn.SetClickEvent(AccountLogInEvent, string.Empty);
		}
		
		YouKeBtn.gameObject.SetActive(false);
		string strVersion = string.Empty;
	
		if (ServerInfo.GetInit().isTestServer) {
			strVersion = " (测试服)";
		}
		
		VersionLab.text = "当前版本: " + ServerInfo.GetInit().m_strVersion + strVersion;
		
		// isChangle triggers one automatic platform login behind a full mask that closes itself
		// after 5 seconds, and the flag is then cleared.
		if (CommonData.isChangle) {
			SmallLoading.GetInit().Open(5.0f, true);
			CommonData.iPlatform = 1;
			ShareManager.GetInit().Login360();
			CommonData.isChangle = false;
		}
		
	}

	void AccountLogInEvent(object obj)
	{
		if (CommonData.bGameLogIn == false)
		{
			SmallLoading.GetInit().Open(0, false);
			CommonData.iPlatform = 1;
			ShareManager.GetInit().Login360();
		}
		else
		{
			LogIn_Success();
		}
	}
	
	private void YouKeLogInEvent(object obj)
	{
		if (CommonData.bGameLogIn == false)
		{
			SmallLoading.GetInit().Open(0, false);
			CommonData.iPlatform = 0;
			Singleton<PlayerHelper>.InStance().mUID = ShareManager.GetInit().GetPlatformUID(SystemInfo.deviceUniqueIdentifier);
			LogIn();
		}
		else
		{
			LogIn_Success();
		}
	}
	
	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) 
		{
			CueWindow.GetInit().Open("您是否要退出游戏?", E_CueType.TwoButton, ExitFun);
		}		
    }
	
	private void ExitFun()
	{
		if (CommonData.iPlatform == 1)
		{
			try
			{
				// Platform 1 exits through the Android activity's ExitGame call, passing this
				// object's name; any exception falls back to Application.Quit. In the editor this
				// path does nothing.
				if(!Application.isEditor)
				{
					
					using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				       {  
				           using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				           {
				               
				               jo.Call("ExitGame", gameObject.name);
				           }  
				       }
				}
			}
			catch (System.Exception)  
		           {  
		           Application.Quit();  
		           } 
		}
		else
		{
			Application.Quit();
		}
	}
	
	/// <summary>
	/// Its name matches the callback used with ExitGame; it posts a logout request and quits
	/// without waiting for the reply.
	/// </summary>
	void onExitGame(string strMSG)
	{
		//登出通知服务器
		CSAskLogout _logout = new CSAskLogout();
		UnityHttpHelper.InStance().PostLit(_logout, 10000, resp => {});
		
		Application.Quit();
	}
	
	#region 登录相关
	
	/// <summary>
	/// 登录
	/// </summary>
	private void LogIn()
	{
		CSAskLogin _login = new CSAskLogin();
		_login.uid = Singleton<PlayerHelper>.InStance().mUID;
		_login.version = ServerInfo.GetInit().m_strVersion;
		_login.resource = PlayerPrefs.GetInt(ServerInfo.GetInit().m_KeyVal);
		_login.loginType = ServerInfo.GetInit().CurPlatformName;
			
		StatAgent.onEvent("90");
		
		UnityHttpHelper.InStance().Post(_login, 10000, resp_LogIn => {
		
			//登录结果
			int nResult = (int)resp_LogIn["result"];
			
			int nLockState = 0;
			
			try 
			{
				// A reply without a readable lockState is treated as maintenance: a one-button
				// notice whose button exits is shown, and the login stops here.
				nLockState = (int)resp_LogIn["lockState"];
			}
			catch(System.Exception)
			{
				CueWindow.GetInit().Open("服务器维护中......",E_CueType.OneButton,ExitFun);
				
				return;
			}
			
			Singleton<PlayerHelper>.InStance().lockState = nLockState;
			// A locked guest is sent into the account login flow instead of continuing.
			if(CommonData.iPlatform == 0 && nLockState == 1)
			{
				AccountLogInEvent(string.Empty);
				return;
			}
			
			//日志
			Debug.Log("登录结果：" + nResult.ToString());
		
			// Result 5 shows an outdated-version notice, 7 opens the user-name panel, 2 continues
			// to basic data, and any other result goes to GameData.ShowNotice; every result except
			// 2 closes the masks.
			if (nResult == 5) 
			{
				Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "您的版本太旧了，\n请下载新版本。",SendMessageOptions.DontRequireReceiver);
				SmallLoading.GetInit().Close(E_CloseType.All);
			} 
			else if(nResult == 7)
			{
				Base.GetInit().GetWindow("Panel-UserName").SetActive(true);
				SmallLoading.GetInit().Close(E_CloseType.All);
			}
			else if (nResult == 2) 
			{
				// The small mask stays up while basic data loads, and LogIn_Success later closes
				// all masks.
				SmallLoading.GetInit().Open(0, false);
				RequestBasicDataFromServer();
			}
			else 
			{
				GameData.ShowNotice(nResult);
				SmallLoading.GetInit().Close(E_CloseType.All);
			}
		});
	}
	
	private void SetPlayerInfo()
	{
		if (!Application.isEditor)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		       {  
		           using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		           {
		               jo.Call("SetPlayerInfo", Singleton<PlayerHelper>.InStance().mName,Singleton<PlayerHelper>.InStance().mUID);
		           }  
		       }  
			}
	}
	
	/// <summary>
	/// 请求基础数据
	/// </summary>
	private void RequestBasicDataFromServer()
	{
		Singleton<DBHelper>.InStance().Close();
		Singleton<DBHelper>.InStance().Start();
		//本地化数据库
		
		Singleton<PlayerHelper>.InStance().OnAskLadiesInitializeInfo(resp_AinInfo => {
			
			// The stored mission ID is converted to a mission point, and the player's map is set
			// only if that point is found.
			GameData.m_nCurPoint = GameData.MissionID_To_MissionPointID(Singleton<PlayerHelper>.InStance().mPoint);
			MissionPoint missionPoint = Singleton<MapHelper>.InStance().FindMapMissionPoint(GameData.m_nCurPoint);
			if (missionPoint != null)
			{
				Singleton<PlayerHelper>.InStance().nMap = missionPoint.nMap;
			}
			
			//消息注册
			Base.RegisterAllAction();
			GameData.Dispose_MissionData();	
			
			Debug.Log("是否需要申请7天奖励" + Singleton<DailyAttendHelper>.InStance().mRequstDailyAttendFlag);
			
			WorldMap.m_ftLastMsgCenterTime = -60*60; //3600s
			
			//登录成功
			LogIn_Success();
		});
	}

	void LogIn_Success()
	{
		// Masks are closed first; the game is then marked as logged in, so later button presses
		// come straight back here.
		SmallLoading.GetInit().Close(E_CloseType.All);
		CommonData.bGameLogIn = true;
		Debug.Log("登录成功");
		Object bg = Resources.Load("game-start");
		ShareManager.GetInit().SendAPKCode();
		if (null != bg)
		{
			GameObject go = Instantiate(bg) as GameObject;
			Destroy(go, 3.0f);
		}
		
		//增加小遮罩阻塞
		SmallLoading.GetInit().Open(5.0f, true);
		

		Invoke("ToWorldMap", 1.45f);
		Base.GetInit().GetWindow("Panel-StartWindow").SetActive(false);
	}
	
	
	void ToWorldMap()
	{
		Base.GetInit().DeleteWindow("Panel-StartWindow");
		
		// When there is no mission status for map 1, the cover-change, event and mission panels
		// open instead of the world map.
		MissionStatus mapStatus = Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(1);
		if (mapStatus == null)
		{
			Base.GetInit().GetWindow("Panel-Cover-ChangeAttire").SetActive(true);
			Base.GetInit().GetWindow("Panel-Cover-ChangeAttire").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
			Base.GetInit().GetWindow("Panel-Event").SetActive(true);
			Base.GetInit().GetWindow("Panel-Event").SendMessage("Reset",0,SendMessageOptions.DontRequireReceiver);
			//任务
			Base.GetInit().GetWindow("Panel-Mission").SetActive(true);
			Base.GetInit().GetWindow("Panel-Mission").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
		}
		else
		{
		
			Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);				
			
			Base.GetInit().SendMessage("ChangeLevel",SendMessageOptions.DontRequireReceiver);
		}
	}
	#endregion
	
	void Open_GameConfigWindow()
	{
		Base.GetInit().GetWindow("Panel-GameConfigWindow").SetActive(true);
	}
	
	private void Switch_Accounts()
	{
		Debug.Log("切换帐号");
		ShareManager.GetInit().Login360();
	}

	void OnEnable() 
	{
		// The stored LightKey chooses the setting call on the GameData object: 0 calls
		// OnSystemSet, 1 calls OffSystemSet, and other values call neither. An unset key reads as
		// 0.
		int key = PlayerPrefs.GetInt("LightKey");
		if (key == 0)
		{
			GameObject _go = GameObject.FindWithTag("GameData");
			if (null != _go)
			{
				_go.GetComponent<GameSystemSettings>().OnSystemSet();
			}
		}
		else if (key == 1)
		{
			GameObject _go = GameObject.FindWithTag("GameData");
			if (null != _go)
			{
				_go.GetComponent<GameSystemSettings>().OffSystemSet();
			}
		}
	}
}
