// Stand-in for Unity's standard-asset SmoothLookAt: turns its transform smoothly toward a target.
using UnityEngine;

/// <summary>Each LateUpdate turns a share (damping 6 per second) of the way toward looking at target.</summary>
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;

	const float damping = 6f;

	void LateUpdate()
	{
		if (target == null) return;
		Vector3 direction = target.position - transform.position;
		if (direction.magnitude == 0f) return;
		Quaternion look = Quaternion.LookRotation(direction);
		transform.rotation = Quaternion.Slerp(transform.rotation, look, Time.deltaTime * damping);
	}
}
