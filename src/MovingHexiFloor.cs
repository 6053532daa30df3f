using UnityEngine;
using System.Collections;

/// <summary>
/// A floor tile of a FloatingCubeManager pool. A tile in use sits at floor height; a tile not in
/// use waits Drop below it. MoveIn rises a waiting tile into the floor at x, MoveOut sinks a tile
/// out of it. Single marks the two alternating tile shapes.
/// </summary>
[System.Serializable]
public class MovingHexiFloor : MonoBehaviour {
	public bool InUse;
	public bool Moving;
	public bool Single;
	public float Drop = 10;
	public float mySpeed = 20;

	private float FloorY;

	public virtual void Start () {
		// Every tile is laid on the floor line; those not in use go down to wait.
		FloorY = transform.position.y;
		if(!InUse) transform.position = new Vector3(transform.position.x, FloorY - Drop, transform.position.z);
	}

	public virtual IEnumerator MoveOut () {
		Moving = true;
		yield return StartCoroutine(MoveTo(FloorY - Drop));
		InUse = false;
		Moving = false;
	}

	public virtual IEnumerator MoveIn (float x) {
		// In use at once, so the manager does not pick this tile twice.
		InUse = true;
		Moving = true;
		transform.position = new Vector3(x, FloorY - Drop, transform.position.z);
		yield return StartCoroutine(MoveTo(FloorY));
		Moving = false;
	}

	private IEnumerator MoveTo (float y) {
		while(transform.position.y != y) {
			transform.position = new Vector3(transform.position.x, Mathf.MoveTowards(transform.position.y, y, mySpeed * Time.deltaTime), transform.position.z);
			yield return null;
		}
	}
}
