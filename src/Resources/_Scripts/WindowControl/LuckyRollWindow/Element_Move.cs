/*
 * Moves its object toward the point from SetData (the origin until set) at 0.15 units per second,
 * and destroys it once within 0.01 units.
 */
using UnityEngine;

public class Element_Move : MonoBehaviour
{
    private Vector3 m_vDes = Vector3.zero;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 tmp = transform.position;
        tmp = Vector3.MoveTowards(tmp, m_vDes, Time.deltaTime * 0.15f);
        transform.position = tmp;

        if (Vector3.Distance(tmp, m_vDes) < 0.01f)
        {
            Destroy(gameObject);
        }
    }

    public void SetData(Vector3 vDest)
    {
        m_vDes = vDest;
    }
}
