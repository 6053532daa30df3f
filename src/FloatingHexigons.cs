using UnityEngine;
using System.Collections;

/// <summary>
/// While enabled, the tile bobs gently up and down. It moves by the change of the bob each frame,
/// so it can be moved about (scattered, placed) while it floats.
/// </summary>
[System.Serializable]
public class FloatingHexigons : MonoBehaviour {
	public float Height = 0.2f;
	public float mySpeed = 2;

	// Tiles start the bob at different points, so they do not float in step.
	private float Phase;

	public virtual void Awake () {
		Phase = Random.Range(0f, 6.28f);
	}

	public virtual void Update () {
		// The rate of change of Height * sin(mySpeed * t + Phase).
		float rise = Height * mySpeed * Mathf.Cos(mySpeed * Time.time + Phase) * Time.deltaTime;
		transform.position = transform.position + new Vector3(0, rise, 0);
	}
}
