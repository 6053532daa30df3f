using UnityEngine;
using System.Collections;

/// <summary>
/// A bridge worked by a toggle switch (ElevatorSwitch). Activate slides it out by Extension from
/// where it was built; DeActivate slides it back. A new order turns it round mid-way.
/// </summary>
[System.Serializable]
public class ExtensionBridge : MonoBehaviour {
	public bool Activated;
	public Vector3 Extension = new Vector3(5, 0, 0);
	public float mySpeed = 5;

	private Vector3 StartPosition;

	public virtual void Start () {
		StartPosition = transform.position;
	}

	public virtual void Activate () {
		Activated = true;
		StartCoroutine(Move(true));
	}

	public virtual void DeActivate () {
		Activated = false;
		StartCoroutine(Move(false));
	}

	private IEnumerator Move (bool outward) {
		Vector3 target = outward ? StartPosition + Extension : StartPosition;
		// Each run ends when reached, or when the other order has been given.
		while(Activated == outward && transform.position != target) {
			transform.position = Vector3.MoveTowards(transform.position, target, mySpeed * Time.deltaTime);
			yield return null;
		}
	}
}
