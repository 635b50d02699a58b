/*
 * Receives click events on its object but does nothing with them.
 */
using UnityEngine;

public class MailBox : MonoBehaviour {
    void OnClick()
    {
    }
}
