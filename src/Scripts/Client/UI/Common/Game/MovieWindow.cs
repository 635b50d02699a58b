/*
 * Empty component with only a parameterless constructor and no state.
 */
using UnityEngine;

public class MovieWindow : MonoBehaviour
{
    public MovieWindow()
    {
    }
}
