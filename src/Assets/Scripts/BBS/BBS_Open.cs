/*
 * Opens a BBS from a button: on Android with platform name "uc" it calls OpenBBS on the current
 * Unity activity through JNI, other Android platforms get a literal cue message, and any other
 * platform gets a confirm window with a looked-up message.
 */
using UnityEngine;

public class BBS_Open : MonoBehaviour
{

    private void OnClick()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if ("uc" == ServerInfo.GetInit().CurPlatformName) 
            {
                if(!Application.isEditor)
                {
                    // The using blocks release the Java references once the call returns.
                    using (AndroidJavaClass pClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject jo = pClass.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            jo.Call("OpenBBS");
                        }
                    }
                }                
            }
            else 
            {
                CueWindow.GetInit().Open("该功能暂未开放！",
                         E_CueType.OneButton, null, null);
            }

            
        }
        else
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50366), SendMessageOptions.DontRequireReceiver);
        }
    }
}
