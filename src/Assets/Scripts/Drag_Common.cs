/*
 * Scrolls m_PosObj vertically from drag and press messages, with fling inertia and an elastic pull
 * back inside [m_ftMinTop, m_ftMaxTop]. DragEvent and PressEvent update a target Y and a drag
 * force, which Update turns into motion each frame. The bounds and start position come through the
 * Set methods.
 */
using UnityEngine;

public class Drag_Common : MonoBehaviour
{
    public GameObject m_PosObj;

    /// <summary>
    /// Both bounds default to 0, so until they are set a release pulls the object back to Y = 0.
    /// </summary>
    float m_ftMinTop;
    float m_ftMaxTop;

    float m_ftDest_Y;

    float m_ftDragForce;

    bool m_bPress;

    float m_ftForceDownRate = 20f;
    float m_ftMoveSpeed = 20f;
    float m_ftReturnRate = 10f;

    void Update()
    {
        if (m_bPress)
        {
            Vector3 nPos = m_PosObj.transform.position;
            nPos.y = m_ftDest_Y;

            m_PosObj.transform.position = nPos;

            m_ftDragForce = Mathf.MoveTowards(m_ftDragForce, 0f, Time.deltaTime * m_ftForceDownRate);
        }
        else
        {
            if (Mathf.Abs(m_ftDragForce) > 1f)
            {
                // Fling example: with force 50 on a 1000-pixel-high screen, Y moves 50/1000*2*20 =
                // 2 units per second while the force falls by 20 per second.
                m_ftDest_Y += (m_ftDragForce / Screen.height) * 2f * Time.deltaTime * m_ftMoveSpeed;
            }
            else
            {
                float ftDest_Y = Mathf.Clamp(m_ftDest_Y, m_ftMinTop, m_ftMaxTop);
                m_ftDest_Y = Mathf.Lerp(m_ftDest_Y, ftDest_Y, Time.deltaTime * m_ftReturnRate);
            }

            Vector3 nPos = m_PosObj.transform.position;
            nPos.y = m_ftDest_Y;

            m_PosObj.transform.position = nPos;

            if (m_ftDest_Y <= m_ftMinTop || m_ftDest_Y >= m_ftMaxTop)
            {
                m_ftDragForce = Mathf.Lerp(m_ftDragForce, 0f, Time.deltaTime * 10f);
            }
            else
            {
                m_ftDragForce = Mathf.MoveTowards(m_ftDragForce, 0f, Time.deltaTime * m_ftForceDownRate);
            }
        }
    }

    void SetMinTop(float ftNum)
    {
        m_ftMinTop = ftNum;
    }

    void SetMaxTop(float ftNum)
    {
        m_ftMaxTop = ftNum;
    }

    void SetDest_Y(float ftNum)
    {
        m_ftDest_Y = ftNum;
    }

    void DragEvent(Vector2 delta)
    {
        // A drag the full screen height moves 2 units; the clamp lets the target overshoot each
        // bound by 0.3 for the elastic effect.
        m_ftDest_Y += (delta.y / Screen.height) * 2f;
        m_ftDest_Y = Mathf.Clamp(m_ftDest_Y, m_ftMinTop-0.3f, m_ftMaxTop+0.3f);

        // Averaging with the previous force smooths the fling speed over recent drag deltas.
        m_ftDragForce = (m_ftDragForce + delta.y) * 0.5f;
    }

    void PressEvent(bool isDown)
    {
        m_bPress = isDown;
        if (m_bPress)
        {
            m_ftDragForce = 0f;
        }
    }

    void ResetForce()
    {
        m_ftDragForce = 0f;
    }

    void OnEnable()
    {
        m_ftDragForce = 0f;
    }
}
