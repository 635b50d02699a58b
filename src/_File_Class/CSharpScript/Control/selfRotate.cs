using UnityEngine;

public class selfRotate : MonoBehaviour
{
    public Vector3 m_vRate = Vector3.zero;

    // Update is called once per frame
    void Update()
    {
        // m_vRate is in degrees per second per axis. Scaling by deltaTime keeps it independent of
        // frame rate.
        transform.Rotate(m_vRate * Time.deltaTime);
    }
}
