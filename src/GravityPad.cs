using UnityEngine;
using System.Collections;

/// <summary>
/// A jump pad hatched from a seed. It grows in (ScaleUp) and shrinks out (ScaleDn), and launches a
/// player or clone that enters it along its forward, which the pool turns away from the surface
/// the seed hit.
/// </summary>
[System.Serializable]
public class GravityPad : MonoBehaviour {
	public float LaunchSpeed = 30;
	public float ScaleSpeed = 4;

	private Vector3 OriScale;
	private bool Dead;

	public virtual void Awake () {
		OriScale = transform.localScale;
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

	public virtual void OnTriggerEnter (Collider other) {
		// A pad on its way out launches no one.
		if(Dead) return;
		if(other.tag == "Player" || other.tag == "Clone") {
			CharacterMotor motor = other.GetComponent<CharacterMotor>();
			motor.SetVelocity(transform.forward * LaunchSpeed);
		}
	}
}
