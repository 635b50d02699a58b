/*
 * Plays an "end" animation and then deactivates this object 0.25 s later. m_ftCloseDelay is -1
 * while idle and counts down once ScaleEnd starts it. Update runs the countdown each frame.
 */
using UnityEngine;

public class CloseDelay : MonoBehaviour
{
    public GameObject m_Scale_Obj;
    /// <summary>
    /// Negative means no close is pending. A value of 0 or more is the number of seconds left.
    /// </summary>
    private float m_ftCloseDelay = -1f;

    void Update()
    {
        Close_Delay();
    }
    private void Close_Delay()
    {
        if (m_ftCloseDelay < 0f)
            return;
        m_ftCloseDelay -= Time.deltaTime;
        // For example, starting from 0.25 at 60 fps, the close happens after about 15 frames. The
        // timer is then set back to -1 so the next ScaleEnd can run.
        if (m_ftCloseDelay < 0f)
        {
            m_ftCloseDelay = -1f;
            gameObject.SetActive(false);
        }
    }
    private void ScaleEnd()
    {
        // Calls made during a countdown are ignored, so the animation does not restart and the
        // timer is not extended.
        if (m_ftCloseDelay >= 0f)
            return;
        m_ftCloseDelay = 0.25f;
        m_Scale_Obj.GetComponent<Animator>().Play("end");
    }
}
