using UnityEngine;
using System.Collections;

/// <summary>
/// A key carried to a KeyLockScript. Unlocking spends it (UseKey hides it); Reset brings it back,
/// shown, to where it started, as a reset volume or a laser does.
/// </summary>
[System.Serializable]
public class KeyScript : MonoBehaviour {
	private Vector3 StartPosition;

	public virtual void Start () {
		StartPosition = transform.position;
	}

	public virtual void UseKey () {
		gameObject.SetActive(false);
	}

	public virtual void Reset () {
		transform.position = StartPosition;
		if(rigidbody != null) rigidbody.velocity = Vector3.zero;
		gameObject.SetActive(true);
	}
}
