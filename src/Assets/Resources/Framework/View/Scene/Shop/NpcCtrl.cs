/*
 * Walks the NPC in a straight line to the point given to SetData, facing by the sign of its x
 * scale, and destroys its object on arrival.
 */
using UnityEngine;

public class NpcCtrl : MonoBehaviour {

	public float m_ftSpeed = 1.0f;

	Vector3 m_Dest;
	bool m_bMove = false;

	//从一个入口走到另一个入口 nDir: 0 向入口0走  1 向入口1走
	public void SetData(Vector3 dest, int nDir)
	{
		m_Dest = dest;
		m_bMove = true;

		Vector3 scale = transform.localScale;
		scale.x = (nDir == 1) ? Mathf.Abs(scale.x) : -Mathf.Abs(scale.x);
		transform.localScale = scale;
	}

	void Update () {
		if(!m_bMove)
		{
			return;
		}
		transform.position = Vector3.MoveTowards(transform.position, m_Dest, m_ftSpeed * Time.deltaTime);
		// Vector3 == is approximate, and MoveTowards returns the target itself once it is within
		// one step.
		if(transform.position == m_Dest)
		{
			m_bMove = false;
			Destroy(gameObject);
		}
	}
}
