/*
 * Hides its own GameObject once more than four seconds have passed since the last Reset, or since
 * time zero if Reset never ran.
 */
using UnityEngine;

public class AutoClose : MonoBehaviour
{
    private float m_ftStartTime = 0;

    void Update()
    {
        if(m_ftStartTime + 4 < Time.time)
        {
            this.gameObject.SetActive(false);
        }
    }
    private void Reset()
    {
        m_ftStartTime = Time.time;
    }
}
