/*
 * A lazily created singleton that, for a failed packet, opens a two-button cue window that reports
 * a network error, offers retry and cancel, and passes the packet along.
 */
using UnityEngine;

public class NetRequestManager : MonoBehaviour
{
	private static NetRequestManager pInit = null;
	public static NetRequestManager GetInit()
	{
		if (pInit == null)
		{
			GameObject obj = new GameObject("NetRequestManager");
			pInit = obj.AddComponent<NetRequestManager>();
		}
		return pInit;
	}
	public void AssumpsitEvent(NetPacket packet)
	{
		CueWindow.GetInit().Open("网络通讯异常",E_CueType.TwoButton,null,null,"重试","取消",packet);
	}
}
