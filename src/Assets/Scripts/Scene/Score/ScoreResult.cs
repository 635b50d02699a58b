/*
 * Grows this object's scale from zero (or from five after Reset) toward one each frame, and sends
 * ShakeStart once when it settles.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class ScoreResult : MonoBehaviour {

    private bool m_bShake;
    private Vector3 m_vScale = Vector3.zero;

    void Update()
    {
        m_vScale = Vector3.Lerp(m_vScale, new Vector3(1, 1, 1), Time.deltaTime * 22f);

        transform.localScale = m_vScale;

        // m_bShake limits ShakeStart to once per Reset; at 60 fps each frame closes about 37
        // percent of the remaining gap.
        if (!m_bShake && Mathf.Abs(m_vScale.x - 1) < 0.01f)
        {
            SendMessage("ShakeStart", SendMessageOptions.DontRequireReceiver);
            m_bShake = true;

        }
    }

    void Reset()
    {
        m_vScale = new Vector3(5, 5, 5);

        transform.localScale = m_vScale;

        m_bShake = false;
    }
}
