/*
 * Holds two Unity Vector3 values, v0 and v1, as one struct.
 */
using UnityEngine;

public struct CameraLookAt
{
    public Vector3 v0;
    public Vector3 v1;
};
