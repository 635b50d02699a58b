/*
 * Keeps one persistent ServerInfo that holds server, version and platform settings, reachable
 * through GetInit. In Awake the first instance registers itself and survives scene loads, while
 * any later one destroys its game object. Outside the editor it replaces the platform name,
 * version string and code with values from Java methods on the current Android activity. In the
 * editor, or when a Java call throws, isUnityAKP is set true.
 */
using UnityEngine;

public class ServerInfo : MonoBehaviour
{
	public int m_ResVersion;
	public int m_ResSize;
	public bool isTestServer;
	public bool isUnityAKP;
	public string CurPlatformName = "360";
	public string m_strVersion = "1.1.5.2000";
	public string m_strServer = "http://203.0.113.108:10866/";
	public string m_ResServer = "203.0.113.16";
	public string m_ResMd5 = "6F8B3652FB280D1B5026DE11FD0E4665";
	public string m_strKeys = "KEY_HERE";
	public string m_KeyVal = "ResVersion";
	public int m_Code = 583245877;
	public int CurPoint = 100;
	private static ServerInfo pInit = null;

	private void Awake()
	{
		if (GetInit() == null)
		{
			pInit = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
		//这部分为了可以从Unity中启动游戏
		if (!UnityEngine.Application.isEditor)
		{
			// A call that throws leaves any fields set before it changed; isUnityAKP becomes false
			// only when all three calls succeed.
			try
			{
				if (!UnityEngine.Application.isEditor)
				{
					using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
					{
						using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
						{
							this.CurPlatformName = jo.Call<string>("GetPlatformName");
							Debug.Log("当前平台名字__________________________" + this.CurPlatformName);
							this.m_strVersion = jo.Call<string>("GetVersionName");
							Debug.Log("获取当前版本__________________________" + this.m_strVersion);
							this.m_Code = jo.Call<int>("GetApkHash");
							Debug.Log("获取当前Code__________________________" + this.m_Code);
							this.isUnityAKP = false;
						}
					}
				}
			}
			catch (System.Exception)
			{
				this.isUnityAKP = true;
				Debug.Log("当前平台名字__________________________" + this.CurPlatformName);
			}
		}
		else
		{
			this.isUnityAKP = true;
		}
		// Covers an empty name from Java or from the inspector.
		if (this.CurPlatformName == string.Empty)
			this.CurPlatformName = "guest";
	}

	public static ServerInfo GetInit()
	{
		return pInit;
	}
}
