/*
 * Lets a new player enter a name and asks the server to create the character. On result 2 it hides
 * itself and tells the start window to log in again; on any other result it shows the server
 * notice.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// 创建人物: 新玩家登录(结果7)时输入名字, 向服务器申请创建, 成功后重新登录
/// </summary>
public class UserNameWindow : MonoBehaviour {

	public UILabel		m_Label_Name;		// 输入的名字

	void Confirm()
	{
		string strName = m_Label_Name.text.Trim();
		// A name of only whitespace is refused locally, and no request is sent.
		if (strName == string.Empty)
		{
			CueWindow.GetInit().Open("请输入名字");
			return;
		}

		CSAskCreateLady _create = new CSAskCreateLady();
		_create.uid = Singleton<PlayerHelper>.InStance().mUID;
		_create.name = strName;
		UnityHttpHelper.InStance().Post(_create, 10000, (JObject resp) => {
			int nResult = (int)resp["result"];
			if (nResult == 2)
			{
				gameObject.SetActive(false);
				Base.GetInit().GetWindow("Panel-StartWindow").SendMessage("LogIn", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				GameData.ShowNotice(nResult);
			}
		});
	}
}
