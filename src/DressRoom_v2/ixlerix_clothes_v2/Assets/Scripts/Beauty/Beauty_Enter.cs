/*
 * Holds a label reference for a beauty button, and its Reset does nothing.
 */
using UnityEngine;

public class Beauty_Enter : MonoBehaviour
{
    public GameObject m_TextLabel;

    void Reset()
    {
    }
}
