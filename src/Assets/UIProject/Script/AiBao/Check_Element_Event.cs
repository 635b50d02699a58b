/*
 * A MonoBehaviour with no members, so adding it to an object does nothing.
 */
using UnityEngine;

public class Check_Element_Event : MonoBehaviour
{
}
