/*
 * Guards a back button: a press-down sends ReturnToLastState to the parent only when more than 0.4
 * s have passed since the last accepted press or SetTime call.
 */
using UnityEngine;

public class ChangeClothingReturn : MonoBehaviour
{
    /// <summary>
    /// Starting at -3600 lets the first press through.
    /// </summary>
    float m_ftLastPressTime = -3600f;
    void OnPress(bool isDown)
    {
        if (isDown)
        {
            if (m_ftLastPressTime + 0.4f < Time.time)
            {
                m_ftLastPressTime = Time.time;
                transform.parent.SendMessage("ReturnToLastState", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void SetTime()
    {
        m_ftLastPressTime = Time.time;
    }
}
