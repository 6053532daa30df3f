/*
 * Keeps the players and clones inside the turret's sphere trigger in order of entry, and asks the
 * turret to shoot the first active one whenever canShoot is set. After a shot, the sphere shrinks
 * with its collider off until the turret's Recharge sends ScaleUP.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class TurretVision : MonoBehaviour {
	public Array Targets = new Array();
	public bool canShoot;
	public TurretShot myTurrent;
	public Vector3 oriScale;
	public Transform myTransform;
	public float mySpeed;
	public SphereCollider myCollider;
	public virtual void  Start (){
		myTransform = transform;
		oriScale = myTransform.localScale;
		myCollider = myTransform.GetComponent<SphereCollider>();
		
		canShoot = true;
	}
	
	public virtual void  Update (){
		if (canShoot) {
			if (Targets.Count > 0) {
				var target = Targets[0] as Transform;
				if(target.gameObject.activeInHierarchy){
					// SendMessage runs Shoot right away, and Shoot sets canShoot to false, so from
					// the next frame the Targets list is cleared.
					myTurrent.SendMessage("Shoot", Targets[0] as Transform);
					myCollider.enabled = false;
					StartCoroutine(ScaleDN());
				}
				else { 
					// An inactive first target is dropped, and the next entry is tried on the
					// following frame.
					Targets.Remove(target);
				}
			}
		}
		else
		{
			Targets.Clear();
		}
	}

	public virtual void OnTriggerEnter (Collider other){
		if (other.tag == "Clone" || other.tag == "Player")
			Targets.Add(other.gameObject.transform);
	}

	public virtual void OnTriggerExit (Collider other){
		if (other.tag == "Clone" || other.tag == "Player")
			Targets.Remove(other.gameObject.transform);
	}
	
	public virtual IEnumerator  ScaleDN (){
		while (myTransform.localScale != new Vector3(0,0,0)){
			// Lerp only approaches zero, and the loop ends when Unity's approximate vector
			// comparison counts the scale as zero, or as soon as canShoot is true again.
			myTransform.localScale = Vector3.Lerp(myTransform.localScale, new Vector3(0,0,0), mySpeed * Time.deltaTime);
			if(canShoot){
				break;
			}
			yield return null;
		}
	}
	
	public virtual IEnumerator  ScaleUP (){
		// Turning the collider back on lets bodies already inside the sphere be added again
		// through OnTriggerEnter.
		myCollider.enabled = true;
		while (myTransform.localScale != oriScale){
			myTransform.localScale = Vector3.Lerp(myTransform.localScale, oriScale, mySpeed * Time.deltaTime);
			if(!canShoot){
				break;
			}
			yield return null;
		}
	}
}
