/*
 * Close button for the suit achievement window. It opens a loading cover, and 1.45 s later it
 * closes the window's elements, deletes that window and the detail panel, reopens the entry panel
 * and clears the clothing asset bundles.
 */
using UnityEngine;

public class SuitAchieveWindow_Close : MonoBehaviour
{
    void OnClick()
    {
        SmallLoading.GetInit().Open(1.5f);
        Invoke("EventFun", 1.45f);
    }

    void EventFun()
    {
        Base.GetInit().GetWindow("Panel-SuitAchieveWindow").SendMessage("Close", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-SuitAchieveWindow").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-SuitAchieveWindow");
        Base.GetInit().DeleteWindow("Panel-SuitDetail");
        Base.GetInit().GetWindow("Panel-SuitAchieve_Entry").SetActive(true);
        Base.GetInit().GetWindow("Panel-SuitAchieve_Entry").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

        ClothingResManager.GetInit().ClearAllAssetBundle(true);
    }
}
