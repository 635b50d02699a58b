/*
 * Spawns a star as a child every 0.2 seconds, each destroyed after three seconds.
 */
using UnityEngine;

public class CreateStar : MonoBehaviour {

    public GameObject m_StarPrefab;

    private float m_ftLastTime;

	void Update () 
    {
		CreateStarObj();
	}

    void ScaleStart()
    {
        // Pushes the timestamp ahead, so the next star waits 0.5 seconds.
        m_ftLastTime = Time.time + 0.3f;
    }

    void CreateStarObj()
    {
        if (m_ftLastTime + 0.2f < Time.time)
        {
            m_ftLastTime = Time.time;

            GameObject obj = Instantiate(m_StarPrefab, this.transform.position, Quaternion.identity) as GameObject;
            obj.transform.parent = this.gameObject.transform;

            Destroy(obj, 3.0f);
        }
    }
}
