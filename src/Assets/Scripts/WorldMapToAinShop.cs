/*
 * Handles a click that leaves the world map for the AinShop. Under a loading overlay, the map
 * window is hidden and DeleteLevel is sent at once. 1.45 s later, EventFun shows and resets the
 * AinShop panel and scene and sends Cover_Next to the AinShop cover.
 */
using UnityEngine;

public class WorldMapToAinShop : MonoBehaviour {

    void OnClick()
    {
        SmallLoading.GetInit().Open(1.5f, true);

        Invoke("EventFun", 1.45f);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }

    void EventFun()
    {
        Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);
        Base.GetInit().GetWindow("Panel-AinShop").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
        Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetWindow("Panel-Cover-ToAinShop").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }
}
