/*
 * Draws an editor gizmo: a wire sphere of radius size here.
 */
using UnityEngine;

public class iTweenPoint : MonoBehaviour
{
	public float size = 0.1f;

	void OnDrawGizmos() {
		Gizmos.DrawWireSphere(transform.position, size);
	}
}
