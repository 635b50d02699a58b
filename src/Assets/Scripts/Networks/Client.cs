/*
 * Declares a Unity component that has no fields or behavior of its own.
 */
using UnityEngine;

public class Client : MonoBehaviour{

}
