/*
 * Deactivates its own object whenever it is enabled; both branches of the platform-name check lead
 * to the same result.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class HuoDong_IPhone : MonoBehaviour
{

    void OnEnable()
    {
        if("360" == ServerInfo.GetInit().CurPlatformName)
        {
        }
        else
        {
            gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
       
    }
}
