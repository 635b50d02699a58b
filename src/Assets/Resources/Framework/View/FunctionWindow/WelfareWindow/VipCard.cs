/*
 * Declares an empty component type with no fields or behavior.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
public class VipCard : MonoBehaviour {
}
