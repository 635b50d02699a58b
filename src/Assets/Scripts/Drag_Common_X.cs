/*
 * Horizontal twin of the vertical drag scroller: it scrolls m_PosObj along X between m_ftMinLeft
 * and m_ftMaxLeft. It adds fling inertia after release and an elastic return into range. Drag and
 * press messages feed a target X and a drag force that Update applies each frame.
 */
using UnityEngine;

public class Drag_Common_X : MonoBehaviour
{
    public GameObject m_PosObj;

    /// <summary>
    /// Both bounds start at 0 until SetMinLeft and SetMaxLeft are called.
    /// </summary>
    float m_ftMinLeft;
    float m_ftMaxLeft;

    float m_ftDest_X;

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
            nPos.x = m_ftDest_X;

            m_PosObj.transform.position = nPos;

            m_ftDragForce = Mathf.MoveTowards(m_ftDragForce, 0f, Time.deltaTime * m_ftForceDownRate);
        }
        else
        {
            if (Mathf.Abs(m_ftDragForce) > 1f)
            {
                m_ftDest_X += (m_ftDragForce / Screen.height) * 2f * Time.deltaTime * m_ftMoveSpeed;
            }
            else
            {
                // Once the force is below 1, the target eases toward the nearest bound at rate 10
                // per second, so an overshoot of 0.3 closes exponentially.
                float ftDest_X = Mathf.Clamp(m_ftDest_X, m_ftMinLeft, m_ftMaxLeft);
                m_ftDest_X = Mathf.Lerp(m_ftDest_X, ftDest_X, Time.deltaTime * m_ftReturnRate);
            }

            Vector3 nPos = m_PosObj.transform.position;
            nPos.x = m_ftDest_X;

            m_PosObj.transform.position = nPos;

            // At or past a bound the force decays exponentially rather than linearly, so a fling
            // stops sooner there.
            if (m_ftDest_X <= m_ftMinLeft || m_ftDest_X >= m_ftMaxLeft)
            {
                m_ftDragForce = Mathf.Lerp(m_ftDragForce, 0f, Time.deltaTime * 10f);
            }
            else
            {
                m_ftDragForce = Mathf.MoveTowards(m_ftDragForce, 0f, Time.deltaTime * m_ftForceDownRate);
            }
        }
    }

    void SetMinLeft(float ftNum)
    {
        m_ftMinLeft = ftNum;
    }

    void SetMaxLeft(float ftNum)
    {
        m_ftMaxLeft = ftNum;
    }

    void SetDest_X(float ftNum)
    {
        m_ftDest_X = ftNum;
    }

    void DragEvent(Vector2 delta)
    {
        // The X delta is scaled by Screen.height, not width, so a drag of screen-height pixels
        // moves 2 units.
        m_ftDest_X += (delta.x / Screen.height) * 2f;
        m_ftDest_X = Mathf.Clamp(m_ftDest_X, m_ftMinLeft - 0.3f, m_ftMaxLeft + 0.3f);

        m_ftDragForce = (m_ftDragForce + delta.x) * 0.5f;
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
