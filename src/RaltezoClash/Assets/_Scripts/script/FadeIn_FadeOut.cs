/*
 * Slides an object between positions set in the inspector. Reset snaps it to the start position
 * and stops, Show and Hide pick a target, and Update moves toward that target until it is within
 * 0.001 units. Every position and the speed are multiplied by 0.001041667 before use.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

public class FadeIn_FadeOut : MonoBehaviour
{
    bool m_bActive = false;

    public float m_ftFadeRate = 700.0f;

    Vector3 m_vCurPos = Vector3.zero;
    Vector3 m_vDestPos = Vector3.zero;

    public Vector3 m_vInitPos = Vector3.zero;
    public Vector3 m_vShowPos = Vector3.zero;
    public Vector3 m_vHidePos = Vector3.zero;

    void Reset()
    {
        m_vCurPos = m_vInitPos;
        m_vCurPos *= 0.001041667f;
        transform.position = m_vCurPos;

        m_bActive = false;
    }

    void Show()
    {
        m_vDestPos = m_vShowPos * 0.001041667f;
        m_bActive = true;
    }

    void Hide()
    {
        m_vDestPos = m_vHidePos * 0.001041667f;
        m_bActive = true;
    }

    void Update()
    {
        if (false == m_bActive)
        {
            return;
        }

        // For example, a rate of 700 moves about 0.73 units per second.
        m_vCurPos = Vector3.MoveTowards(m_vCurPos, m_vDestPos, Time.deltaTime * m_ftFadeRate * 0.001041667f);

        if (Vector3.Distance(m_vCurPos, m_vDestPos) < 0.001f)
        {
            m_vCurPos = m_vDestPos;
            m_bActive = false;
        }

        transform.position = m_vCurPos;
    }
}
