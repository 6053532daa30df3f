using UnityEngine;
using System.Collections;

/// <summary>
/// A block the player pushes, placed in the level or hatched from a seed. A hatched block grows in
/// (ScaleUp) and shrinks out (ScaleDn); Reset puts it back where it started.
/// </summary>
[System.Serializable]
public class PushBlockScript : MonoBehaviour {
	public int TimeWarps = 0;
	public float ScaleSpeed = 4;

	private Vector3 StartPosition;
	private Vector3 OriScale;
	private bool Dead;

	// The scale is taken in Awake: a hatched block is told to ScaleUp before its Start runs.
	public virtual void Awake () {
		OriScale = transform.localScale;
	}

	public virtual void Start () {
		StartPosition = transform.position;
	}

	public virtual IEnumerator ScaleUp () {
		Dead = false;
		transform.localScale = Vector3.zero;
		while(transform.localScale != OriScale) {
			transform.localScale = Vector3.MoveTowards(transform.localScale, OriScale, ScaleSpeed * Time.deltaTime);
			// Stops growing once ScaleDn has begun.
			if(Dead) break;
			yield return null;
		}
	}

	public virtual IEnumerator ScaleDn () {
		Dead = true;
		while(transform.localScale != Vector3.zero) {
			transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.zero, ScaleSpeed * Time.deltaTime);
			if(!Dead) break;
			yield return null;
		}
	}

	public virtual void Reset () {
		transform.position = StartPosition;
		if(rigidbody != null) rigidbody.velocity = Vector3.zero;
	}
}
