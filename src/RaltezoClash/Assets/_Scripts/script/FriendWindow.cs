/*
 * Wraps the friend menu. Reset and Close send Reset, Show and Hide to m_Menu_BG, matching
 * FadeIn_FadeOut, while friend data reaches it through SetFriendData. Close deactivates the window
 * 0.45 s later through Update.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

public class FriendWindow : MonoBehaviour
{
    public GameObject m_Menu_BG;

    List<SCLadyShopInfo> m_Data = new List<SCLadyShopInfo>();

    float m_ftCloseDelay = -1.0f;

    void Update()
    {
        Close_Delay();
    }

    void Close_Delay()
    {
        if (m_ftCloseDelay >= 0.0f)
        {
            m_ftCloseDelay -= Time.deltaTime;
            if (m_ftCloseDelay < 0.0f)
            {
                m_ftCloseDelay = -1.0f;
                gameObject.SetActive(false);
            }
        }
    }

    void Reset()
    {
        m_Menu_BG.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        m_Menu_BG.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
        // Clears the stored list, which after SetFriendData is the caller's own list, then sends
        // it on empty.
        m_Data.Clear();
        m_Menu_BG.SendMessage("SetFriendData", m_Data, SendMessageOptions.DontRequireReceiver);
    }

    void SetFriendData(List<SCLadyShopInfo> data)
    {
        this.m_Data = data;
        m_Menu_BG.SendMessage("SetFriendData", m_Data, SendMessageOptions.DontRequireReceiver);
    }

    void Close()
    {
        // While a close is pending, further calls are ignored.
        if (m_ftCloseDelay >= 0.0f)
        {
            return;
        }

        m_Menu_BG.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
        m_ftCloseDelay = 0.45f;
    }
}
