/*
 * Component holding one inspector-assigned info label and no behaviour.
 */
using UnityEngine;

public class NewbieWindow : MonoBehaviour
{
    public GameObject m_InfoLabel = null;

    public NewbieWindow()
    {
    }
}
