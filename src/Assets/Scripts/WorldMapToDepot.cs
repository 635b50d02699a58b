/*
 * Handles a click that leaves the world map for the depot window. It hides the map and sends
 * DeleteLevel immediately while a loading overlay runs, then opens the depot 1.45 s later in
 * EventFun.
 */
using UnityEngine;

public class WorldMapToDepot : MonoBehaviour {

    void OnClick()
    {
        SmallLoading.GetInit().Open(1.5f, true);

        Invoke("EventFun", 1.45f);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }

    void EventFun()
    {
        // While the achievement cover panel is active, the depot is preset to item type 0 and the
        // dress part before it is opened. Both cover panels are then sent Cover_Next, and the
        // SetSource value 2 and the AVTMAX reset argument are passed to the depot window as they
        // are.
        if (Base.GetInit().GetWindow("Panel-Cover-Achieve").activeSelf)
        {
            Base.GetInit().GetWindow("Panel-DepotWindow").GetComponent<DepotWindow>().m_nItemType = 0;
            Base.GetInit().GetWindow("Panel-DepotWindow").GetComponent<DepotWindow>().m_ePart = AttireTle.EAvtPart.DRESS;
        }
        Base.GetInit().GetWindow("Panel-DepotWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("SetSource", 2, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("Reset", AttireTle.EAvtPart.AVTMAX, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-Achieve").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-AttireMake").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }
}
